/*
 * Coin shop popup that slides in from above, passes item clicks to SDKManager and reacts to the
 * SDK's purchase and video result messages. The handlers are registered in Awake and removed in
 * OnDestroy, so results that arrive while the panel exists reach it. A success or failure result
 * first starts the slide-out, then spawns a tips panel under the current scene's UI root and
 * applies the reward. A successful paid item also sets the ad-removal flag, saves it, hides banner
 * and native ads and reruns Init to refresh the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BuyCoinPanel : MonoBehaviour  , LayerOderInterface{

    public RectTransform bg;
    public Button video;
    public GameObject RemoveAd;
    private void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_PaySuccess", OnPurchaseSuccess);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_VideoSuccess", OnVideoSuccess);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_PayFaild", OnPurchaseFaild);
    }

    private void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_PaySuccess", OnPurchaseSuccess);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_VideoSuccess", OnVideoSuccess);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_PayFaild", OnPurchaseFaild);
        // Pairs with the Push in Start, so the layer manager stops holding this panel once it is
        // destroyed.
        LayerOderManager.GetInstance().Remove(this);
    }

    // Use this for initialization
    void Start () {

        Init();
        // Moves the panel 1700 units up so that IntoAct can drop it back to (0, 0) after a 0.3 s
        // wait.
        bg.anchoredPosition += new Vector2(0, 1700);
        StartCoroutine(IntoAct());

        LayerOderManager.GetInstance().Push(this);
       
    }

    public void OnBack()
    {
        OnClickClose();
    }

    // Update is called once per frame
    void Update () {
		
	}

    private void Init()
    {
        // Reads SDK state on each call, so rerunning Init after a purchase refreshes the video
        // button and drops the remove-ad entry.
        if (SDKManager.IsVedioAble())
        {
            video.interactable = true;
        }
        else
        {
            video.interactable = false;
        }


        if(SDKManager.RemoveAD == 1)
        {
            // Once ads are off, the remove-ad offer is destroyed rather than hidden.
            Destroy(RemoveAd);
        }
    }

    public void OnClickClose()
    {
        OutToAct();
    }

    public void OnClickItem1()
    {
        SDKManager.Buy(299);
    

    }

    public void OnClickItem2()
    {
        SDKManager.Buy(499);
    }

    public void OnClickItem3()
    {
        SDKManager.Buy(999);
    }

    public void OnClickItem4()
    {
        SDKManager.Buy(1999);
    }

    public void OnClickItem5()
    {
        // Tags the video so OnVideoSuccess can tell a coin reward video from videos started
        // elsewhere that raise the same message.
        SDKManager.videoPos = "coin";
        SDKManager.PlayVedio();
    }


    public void OnClickItem6()
    {
        SDKManager.Buy(99);
    }

    public IEnumerator IntoAct()
    {
        yield return new WaitForSeconds(0.3f);
        bg.DOAnchorPos(new Vector2(0, 0), 0.3f).SetEase(Ease.OutBack);

    }

    public void OutToAct()
    {
        Sequence s = DOTween.Sequence();
        // Slides to y 1800, beyond the 1700 start offset, and the callback destroys the whole
        // panel about 0.3 s later.
        s.Append(bg.DOAnchorPos(new Vector2(0, 1800), 0.3f).SetEase(Ease.OutSine));
        s.AppendCallback(() =>
        {
            Destroy(this.gameObject);
        });

        s.SetAutoKill(true);
        s.Play();

    }

    public void OnPurchaseSuccess(object data)
    {
        OutToAct();
        // data must be a boxed int; ids 1 to 4 grant coins and remove ads, 6 only removes ads, and
        // any other id leaves the tip text empty and ads unchanged.
        int id = (int)data;
        GameObject tp = Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/tipsPanel")) as GameObject;
        tp.transform.SetParent(ManagerScene.CurScene.GetComponent<SceneBase>().UIRoot, false);
        string str = string.Empty;
        bool removeAds = true;
        switch (id)
        {
            case 1:
                {
                    str = "You got 5,000 coins!\nAd Removed!";
                    UserData.GetInstance().AddCoin(5000);

                }
                break;

            case 2:
                {
                    str = "You got 9,000 coins!\nAd Removed!";
                    UserData.GetInstance().AddCoin(9000);

                }
                break;
            case 3:
                {
                    str = "You got 20,000 coins!\nAd Removed!";
                    UserData.GetInstance().AddCoin(20000);

                }
                break;
            case 4:
                {
                    str = "You got 42,000 coins!\nAd Removed!";
                    UserData.GetInstance().AddCoin(42000);
                }
                break;
            case 6:
                {
                    str = "Ad Removed!";
                }
                break;

            default:
                removeAds = false;
                break;

        }

        tp.GetComponent<CompleteTip>().txt = str;

        if (removeAds)
        {
            // Example: id 2 adds 9,000 coins, then sets RemoveAD to 1, stores "removead" = 1 in
            // PlayerPrefs and hides banner and native ads.
            SDKManager.RemoveAD = 1;
            PlayerPrefs.SetInt("removead", 1);
            SDKManager.HideBanner();
            SDKManager.HideNative();
        }

        Init();

    }

    public void OnPurchaseFaild(object data)
    {
        OutToAct();

        GameObject tp = Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/tipsPanel")) as GameObject;
        tp.transform.SetParent(ManagerScene.CurScene.GetComponent<SceneBase>().UIRoot, false);
        tp.GetComponent<CompleteTip>().txt = "Purchase failed!";
    }

    public void OnVideoSuccess(object data)
    {
        // Only the "coin" placement pays the 50 coins, and the panel stays open after a video.
        if (SDKManager.videoPos == "coin")
        {
            UserData.GetInstance().AddCoin(50);
            GameObject tp = Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/tipsPanel")) as GameObject;
            tp.transform.SetParent(ManagerScene.CurScene.GetComponent<SceneBase>().UIRoot, false);
            tp.GetComponent<CompleteTip>().txt = "You got 50 coins!";

        }

    }
    

}
