/*
 * Shows a text tip that grows in sideways, stays on screen, then shrinks and destroys its own
 * object. txt must be set before Start runs, because Start copies it into showTxt only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class CompleteTip : MonoBehaviour {

	public string txt {
		get;
		set;
	}

	private Transform myTransform;

	public Text showTxt;

	// Use this for initialization
	void Start () {
		myTransform = this.transform;
		showTxt.text = txt;
		IntoAct ();
	}
	
	// Update is called once per frame
	void Update () {	
				
	}

	public void IntoAct() {
		myTransform.localScale = new Vector3 (0, 1, 1);
		Sequence seq = DOTween.Sequence ();
		seq.AppendInterval (0.2f);
		seq.Append (myTransform.DOScaleX (1, 0.2f).SetEase (Ease.OutBack));
		seq.SetAutoKill (true);
		seq.Play ();

		// The 2.5 s wait runs alongside the 0.4 s grow-in sequence, so the tip stays fully open
		// for about 2.1 s before OuttoAct starts.
		StartCoroutine (DelayOut());
	}

	public void OuttoAct() {
		Sequence seq = DOTween.Sequence ();
		seq.Append (myTransform.DOScaleX (0, 0.2f).SetEase (Ease.OutSine));
		seq.AppendCallback (() => {
			if (this.gameObject) {
				Destroy(this.gameObject);
			}
		});
		seq.SetAutoKill (true);
		seq.Play ();
	}

	public IEnumerator DelayOut() {
		yield return new WaitForSeconds (2.5f);
		OuttoAct ();
	}
}
