/*
 * Runs the pause overlay: on start it pauses background music, sets the sound and music toggles
 * from SoundManager's current state, registers with LayerOderManager, shows ads and broadcasts
 * Msg_EnableBuff false. Two cards swap through DOTween sequences: bg for pause and bgSetting for
 * settings. mode records which card is up, and act blocks OnBack while a slide runs. Leaving goes
 * through OutToAct, which destroys the object after its slide, and OnDestroy then removes the
 * panel from the layer stack.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using System.Collections;
using UnityEngine;

public class PausePanel : MonoBehaviour, LayerOderInterface
{
    public RectTransform bg;
    public RectTransform bgSetting;

    public MyToggle Sound;
    public MyToggle Music;

    /// <summary>
    /// When true, the card sits at x=564 instead of centred, and Start neither lifts it offscreen
    /// nor runs IntoAct.
    /// </summary>
    public bool Native;

    /// <summary>
    /// True while a transition is animating; OnBack ignores presses until a sequence callback
    /// clears it.
    /// </summary>
    private bool act;

    /// <summary>
    /// 1 while the pause card is shown, 2 while the settings card is shown; it changes only when a
    /// swap finishes.
    /// </summary>
    private int mode = 1;

    private void Start()
    {
        // Counts pause openings; on non-Android platforms it throttles the full-screen ads below.
        SDKManager.pauseNum++;
        SoundManager.GetInstance().PauseBGM();
        // The Init calls only set the toggle visuals, so the stored sound settings are left
        // unchanged.
        if (SoundManager.GetInstance().isBGMOpen())
        {
            Music.InitOn();
        }
        else
        {
            Music.InitOff();
        }
        if (SoundManager.GetInstance().isEffectOpen())
        {
            Sound.InitOn();
        }
        else
        {
            Sound.InitOff();
        }

        Init();
        if (!Native)
        {
            // Lifts the card 1700 units up, out of view, so IntoAct can drop it back to the
            // origin.
            bg.anchoredPosition = bg.anchoredPosition + new Vector2(0f, 1700f);
            StartCoroutine(IntoAct());
        }
        bgSetting.anchoredPosition = new Vector2(0f, 1800f);

        LayerOderManager.GetInstance().Push(this);


        if (Application.platform == RuntimePlatform.Android)
        {
            SDKManager.ShowFullScreenAdPause();
        }
        else
        {
            // Every third pause, e.g. the 3rd and 6th, requests both full-screen ads; other pauses
            // request none.
            if (SDKManager.pauseNum % 3 == 0)
            {
                SDKManager.ShowFullScreenAd(0);
                SDKManager.ShowFullScreenAd(1);
            }
        }

        if (Native)
        {
            if (SDKManager.GetNativeWithBanner())
            {
                SDKManager.ShowBanner();
            }
            else
            {
                SDKManager.HideBanner();
            }
            SDKManager.ShowWinNative();
        }

        // Buffs stay disabled while paused; OnClickResume sends true to turn them back on.
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_EnableBuff", false);
    }



    private void OnDestroy()
    {
        LayerOderManager.GetInstance().Remove(this);
    }

/// <summary>
	/// 返回按键
	/// </summary>
    public void OnBack()
    {
        if (act)
        {
            return;
        }

        if (mode==1)
        {
            OnClickResume();
        }
        else
        {
            OutToPause();
        }
    }

    private void Update()
    {

    }

    private void Init()
    {

    }

    public IEnumerator IntoAct()
    {
        act = true;
        // The 0.3 s slide and the 0.3 s interval below start together after this wait, so act
        // clears about 0.6 s after IntoAct starts.
        yield return new WaitForSeconds(0.3f);
        if (Native)
        {
            bg.DOAnchorPos(new Vector2(564f, 0f), 0.3f).SetEase(Ease.OutBack);
        }
        else
        {
            bg.DOAnchorPos(new Vector2(0f, 0f), 0.3f).SetEase(Ease.OutBack);
        }
      


        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.3f);
        seq.AppendCallback(() =>
        {
            act = false;
        });
        seq.SetAutoKill(true);
        seq.Play();
    }

    public void OutToAct()
    {
        act = true;

        Sequence seq = DOTween.Sequence();

        // In the Native layout nothing is appended, so the callback runs as soon as the sequence
        // plays, with no slide.
        if (!Native)
        {
            seq.Append(bg.DOAnchorPos(new Vector2(0f, 1800f), 0.3f).SetEase(Ease.OutSine));
        }
        
        seq.AppendCallback(() =>
       {
           act = false;
           SDKManager.HideNative();
           SDKManager.ShowBanner();
           // Destroying the object fires OnDestroy, which removes the panel from LayerOderManager.
           Destroy(gameObject);
       });
        seq.SetAutoKill(true);
        seq.Play();
    }

    /// <summary>
    /// 重来
    /// </summary>
    public void OnClickRetry()
    {
        SoundManager.GetInstance().ResumeBGM();
        // OutToAct only starts an animation, so Msg_Retry is broadcast while the panel is still
        // sliding away.
        OutToAct();
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_Retry");
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void OnClickResume()
    {
        SoundManager.GetInstance().ResumeBGM();
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_EnableBuff", true);
        OutToAct();
    }

    /// <summary>
    /// 返回主菜单
    /// </summary>
    public void OnClickMenu()
    {
        SoundManager.GetInstance().ResumeBGM();
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "map");
    }

    /// <summary>
    /// 打开设置操作
    /// </summary>
    public void OnClickSetting()
    {
        OutToSetting();
    }

    /// <summary>
    /// 关闭设置操作
    /// </summary>
    public void OnClickClose()
    {
        OutToPause();
    }

    public void OnSoundClick()
    {
        if (SoundManager.GetInstance().isEffectOpen())
        {
            SoundManager.GetInstance().CloseEffect();
        }
        else
        {
            SoundManager.GetInstance().OpenEffect();
        }
    }

    public void OnMusicClick()
    {
        if (SoundManager.GetInstance().isBGMOpen())
        {
            SoundManager.GetInstance().CloseBGM();
        }
        else
        {
            SoundManager.GetInstance().OpenBGM();
            SoundManager.GetInstance().PlayBGM(true);
        }
    }

    public void OnContrlClick()
    {
        // The "contrl" preference defaults to 1 and flips between 1 and 2, and any other stored
        // value becomes 1; PowerButton rereads it on each press to mirror its horizontal
        // coordinates.
        int hand = PlayerPrefs.GetInt("contrl", 1);
        if (hand == 1)
        {
            PlayerPrefs.SetInt("contrl", 2);
        }
        else
        {
            PlayerPrefs.SetInt("contrl", 1);
        }
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_ChangeContrl");
    }

    public void OutToSetting()
    {
        act = true;

        Sequence seq = DOTween.Sequence();
        // Keeps the card's current x and only lifts it to y=1800, so the same step works in both
        // layouts; the settings card slides in after it.
        seq.Append(bg.DOAnchorPos(new Vector2(bg.anchoredPosition.x, 1800f), 0.3f).SetEase(Ease.OutSine));
        if (Native)
        {
            seq.Append(bgSetting.DOAnchorPos(new Vector2(564f, 0f), 0.3f).SetEase(Ease.OutSine));
        }
        else
        {
            seq.Append(bgSetting.DOAnchorPos(new Vector2(0f, 0f), 0.3f).SetEase(Ease.OutSine));
        }
        seq.AppendCallback(() =>
       {
           act = false;
           // mode reaches 2 only after both 0.3 s slides, so OnBack during the swap is ignored
           // rather than misrouted.
           mode = 2;
       });
        seq.SetAutoKill(true);
        seq.Play();
    }

    public void OutToPause()
    {
        act = true;

        Sequence seq = DOTween.Sequence();
        seq.Append(bgSetting.DOAnchorPos(new Vector2(bgSetting.anchoredPosition.x, 1800f), 0.3f).SetEase(Ease.OutSine));
        if (Native)
        {
            seq.Append(bg.DOAnchorPos(new Vector2(564f, 0f), 0.3f).SetEase(Ease.OutSine));
        }
        else
        {
            seq.Append(bg.DOAnchorPos(new Vector2(0f, 0f), 0.3f).SetEase(Ease.OutSine));
        }
       
        seq.AppendCallback(() =>
       {
           act = false;
           mode = 1;
       });
        seq.SetAutoKill(true);
        seq.Play();
    }
}
