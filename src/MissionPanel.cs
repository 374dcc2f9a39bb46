using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Mission popup; curIndex and mode must be set before Start, which happens in the frame the panel
/// is created.
/// </summary>
public class MissionPanel : MonoBehaviour,LayerOderInterface {

	public int curIndex {
		get;
		set;
	}

	public int mode {
		get;
		set;
	}

	public Text ButtonTxt;
	public Text MissionTitle;
	public Text MissionDesc;
	public Text MissionReward;
	public RectTransform bg;

	// Set by the first tap on the middle button, so a second tap while the panel slides out
	// neither starts nor collects again; cleared when the next offer slides in.
	bool closing;

	public List<GameObject> pics = new List<GameObject>();

	void Start() {
		LayerOderManager.GetInstance().Push(this);
		InitUI ();	

		// Moves the panel off-screen first so IntoAct can slide it down into place.
		bg.anchoredPosition += new Vector2 (0, 1700);
		StartCoroutine (IntoAct());
	}

	void OnDestroy() {
		LayerOderManager.GetInstance().Remove(this);
	}

	public void OnBack() {
		OnClickClose ();
	}

	void Update() {

	}

	private void InitUI() {
		if (mode == 1) {
			//accept
			ButtonTxt.text = "START";
		} else {
			//collect
			ButtonTxt.text = "COLLECT";
		}

		int length = pics.Count;
		for (int i = 0; i < length; i++) {
			// pics is 0-based and curIndex is 1-based, so picture i goes with mission i + 1.
			if (i + 1 == curIndex) {
				pics[i].SetActive(true);
			} else {
				pics[i].SetActive(false);
			}
		}

		MissionTitle.text = GameData.GetInstance ().MissionData [curIndex].name;
		MissionDesc.text = GameData.GetInstance ().MissionData [curIndex].desc;
		MissionReward.text = "+" + GameData.GetInstance ().MissionData [curIndex].reward.ToString();
	}

	public IEnumerator IntoAct() {
		yield return new WaitForSeconds (0.3f);

		//bg
		bg.DOAnchorPos (new Vector2 (0, 100), 0.3f).SetEase (Ease.OutBack);
	}

	public IEnumerator IntoAct1() {
		yield return new WaitForSeconds (0.1f);

		//bg
		bg.DOAnchorPos (new Vector2 (0, 100), 0.3f).SetEase (Ease.OutBack);
	}

	public void OutToAct() {
		Sequence seq = DOTween.Sequence ();
		//bg close
		seq.Append (bg.DOAnchorPos (new Vector2 (0, 1800), 0.3f).SetEase (Ease.OutSine));
		// The panel destroys itself only after the slide-out has finished.
		seq.AppendCallback (() => {
			//destroy self
			Destroy (this.gameObject);
		});
		seq.SetAutoKill (true);
		seq.Play ();
	}

	//out to fresh and in
	public void OutToAndFreshIn() {
		Sequence seq = DOTween.Sequence ();
		//bg close
		seq.Append (bg.DOAnchorPos (new Vector2 (0, 1800), 0.3f).SetEase (Ease.OutSine));
		// After a reward is collected the panel stays open, rolls a new mission and slides back in
		// while in accept mode.
		seq.AppendCallback (() => {
			curIndex = UserData.GetInstance().RandMission();
			mode = 1;
			closing = false;
			InitUI();
			StartCoroutine(IntoAct1());
		});
		seq.SetAutoKill (true);
		seq.Play ();
	}

	/// <summary>
	/// In accept mode the mission starts as the panel closes; in collect mode the reward is claimed
	/// and a new offer is shown.
	/// </summary>
	public void OnClickMid() {
		if (closing)
			return;
		closing = true;
		if (mode == 1) {
			//accept
			//close
			OutToAct();

			//mission begin
			UserData.GetInstance().GetMission(curIndex);
		} else {
			//collect
			UserData.GetInstance().CompleteMission(curIndex);
			//close and fresh
			OutToAndFreshIn();
		}
	}

	public void OnClickClose() {
		//act close
		OutToAct ();
	}
}
