/*
 * Settings popup. On Start it matches the music and sound toggles to SoundManager, shows the
 * restore button except on Android, slides the panel in and joins LayerOderManager's stack.
 * Buttons flip effects or music, restore purchases, or swap the "contrl" layout between 1 and 2
 * and broadcast Msg_ChangeContrl. Closing slides the panel up and destroys it, and OnDestroy
 * undoes the registrations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingPanel : MonoBehaviour ,LayerOderInterface {

    public RectTransform bg;
    public MyToggle Sound;
    public MyToggle Music;

    public GameObject BtnRestore;

    /// <summary>
    /// True while the slide-out runs, so repeated OnBack calls don't start a second exit.
    /// </summary>
    bool act = false;

    void Awake()
    {
        MSGCenter.GetInstance().Register("Msg_PaySuccess", OnPurchaseSuccess);
    }

    void OnDestroy()
    {
        MSGCenter.GetInstance().Remove("Msg_PaySuccess", OnPurchaseSuccess);
        // Both cleanups sit in OnDestroy, so they happen however the object is destroyed.
        LayerOderManager.GetInstance().Remove(this);
    }

    // Use this for initialization
    void Start () {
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
        // Moves the panel 1700 above its resting place; IntoAct tweens it back to zero.
        bg.anchoredPosition += Vector2.up * 1700;
        StartCoroutine(IntoAct());
        LayerOderManager.GetInstance().Push(this);
    }

    /// <summary>
    /// Closes the panel, shows a "Restore Success!" tip under the current scene's UIRoot, and
    /// stores the ad removal in SDKManager and the "removead" pref before hiding banner and native
    /// ads. data must be a boxed int, or the cast throws.
    /// </summary>
    public void OnPurchaseSuccess(object data){
        OutToAct();

        int index = (int)data;
        GameObject go = (GameObject)GameObject.Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/tipsPanel"));
        go.transform.SetParent((ManagerScene.CurScene.GetComponent<SceneBase>().UIRoot), false);
        string txt = "Restore Success!";

        go.GetComponent<CompleteTip>().txt = txt;

        SDKManager.RemoveAD = 1;
        PlayerPrefs.SetInt("removead" , 1);
        SDKManager.HideBanner();
        SDKManager.HideNative();
    }

    public void OnBack()
    {
        if (act)
        {
            return;
        }
        OutToAct();
    }

    void Update()
    {

    }

    void Init()
    {
        // The restore button shows on every platform but Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            BtnRestore.SetActive(false);
        }
        else
        {
            BtnRestore.SetActive(true);
        }
    }

    public IEnumerator IntoAct()
    {
        yield return new WaitForSeconds(0.3f);
        bg.DOAnchorPos(Vector2.zero, 0.3f).SetEase(Ease.OutBack);
    }

    public void OutToAct()
    {
        act = true;
        Sequence seq = DOTween.Sequence();
        // Exits to y 1800, past the 1700 start offset, so the panel leaves the screen fully.
        seq.Append(bg.DOAnchorPos(new Vector2(0, 1800), 0.3f).SetEase(Ease.OutSine));
        seq.AppendCallback(() => {
            act = false;
            Destroy(gameObject);
        });
        seq.SetAutoKill(true).Play();
    }

    public void OnClickClose()
    {
        OutToAct();
    }

    public void OnClickRestore()
    {
        SDKManager.RestoreProduct();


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
            // Turning music back on also restarts playback.
            SoundManager.GetInstance().PlayBGM(true);
        }
    }

    public void OnContrlClick(){
        // Flips between 1 and 2; an unset value counts as 1, so the first click stores 2.
        int toggleValue = PlayerPrefs.GetInt("contrl" , 1);
        if (toggleValue == 1){
            PlayerPrefs.SetInt("contrl" , 2);
        }else{
            PlayerPrefs.SetInt("contrl" , 1);
        }

        // SceneBattle answers by rebuilding the game panel in the new layout.
        MSGCenter.GetInstance().RunListener("Msg_ChangeContrl",null);
    }
}
