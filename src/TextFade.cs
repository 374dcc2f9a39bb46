/*
 * Makes the attached Text pulse endlessly: a linear fade to 30% alpha over 0.8 s, then back to
 * full over 0.8 s.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TextFade : MonoBehaviour
{
    private Text txt;

    // Use this for initialization
    void Start ()
    {
        // Needs a Text component on the same GameObject, as the fade tweens act on it.
        txt = GetComponent<Text>();
        Sequence s_textFade = DOTween.Sequence();
        s_textFade.Append(txt.DOFade(0.3f, 0.8f).SetEase(Ease.Linear));
        s_textFade.Append(txt.DOFade(1f, 0.8f).SetEase(Ease.Linear));
        s_textFade.SetLoops(-1);
        s_textFade.SetAutoKill(true);
        s_textFade.Play();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
