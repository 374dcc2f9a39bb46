/*
 * Win result panel that shows the coins earned, the score and a copper, silver or gold medal,
 * triggers ads for the platform, and offers retry, next level or menu. Non-native panels slide in
 * from above and slide out before destroying themselves. Native ones skip both slides and show the
 * SDK native view instead. Background music drops to 0.2 while the panel exists and returns to 1.0
 * on destroy.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WinPanel : MonoBehaviour, LayerOderInterface
{
    public Text Coin;
    public Text Score;
    public RectTransform bg;
    public GameObject Next;
    public GameObject Retry;
    public GameObject Copper;
    public GameObject Silver;
    public GameObject Gold;
    public bool Native;

    void Start()
    {
        Init();

        if (!Native)
        {
            // Starts 1700 units above its place; IntoAct waits 0.3 s and then eases it back to the
            // origin.
            bg.anchoredPosition += new Vector2(0, 1700f);
            StartCoroutine(IntoAct());
        }
            
        LayerOderManager.GetInstance().Push(this);

        if (Application.platform == RuntimePlatform.Android)
        {
            SDKManager.ShowFullScreenAdWin();
        }
        else
        {
            // Outside Android, full-screen ads show only when overNum is a multiple of 3,
            // including 0.
            if (SDKManager.overNum % 3 == 0)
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
        SoundManager.GetInstance().SetBGMVolume(0.2f);
        MicData data = new MicData("success", false);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("PLAY_EFFECT", data);
    }
    private void OnDestroy()
    {
        SoundManager.GetInstance().SetBGMVolume(1.0f);
        SoundManager.GetInstance().StopEffect();
        LayerOderManager.GetInstance().Remove(this);

    }
    private void Init()
    {
        GameConfig config = GameConfig.GetInstance();
        // On the last level Next is hidden and Retry shown; otherwise both keep their prefab
        // state.
        if (GameConfig.LevelId == GameShare.LevelMax)
        {
            Next.SetActive(false);
            Retry.SetActive(true);
        }
        Coin.text = "COINS+" + config.Coin.ToString();
        Score.text = "YOUR SCORE : " + config.TotalBull;
        // Medal thresholds: with taskTwoScore 20, taskThreeScore 30 and TotalBull 25, silver is
        // shown.
        if (config.TotalBull >= config.config.taskThreeScore)
        {
            Copper.SetActive(false);
            Silver.SetActive(false);
            Gold.SetActive(true);
        }
        else if (config.TotalBull >= config.config.taskTwoScore)
        {
            Copper.SetActive(false);
            Silver.SetActive(true);
            Gold.SetActive(false);
        }
        else
        {
            Copper.SetActive(true);
            Silver.SetActive(false);
            Gold.SetActive(false);
        }
    }
    public void OnBack()
    {
        OnClickMenu();
    }
    private void Update()
    {

    }
    public IEnumerator IntoAct()
    {
        yield return new WaitForSeconds(0.3f);
        bg.DOAnchorPos(new Vector2(0, 0), 0.3f).SetEase(Ease.OutBack);
    }
    public void OutToAct()
    {
        Sequence process = DOTween.Sequence();
        if (!Native)
            process.Append(bg.DOAnchorPos(new Vector2(0, 1800f), 0.3f).SetEase(Ease.OutSine));
        // This callback runs after the slide, or at once for native panels, and it is what
        // destroys the panel.
        process.AppendCallback(() =>
        {
            SDKManager.HideNative();
            SDKManager.ShowBanner();
            Destroy(gameObject);
        });

        process.SetAutoKill(true);
        process.Play();
    }
    public void OnClickRetry()
    {
        OutToAct();
        // Msg_Retry is sent immediately, while the panel is still sliding out.
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_Retry",null);
    }
    public void OnClickNext()
    {
        // The next id is the loaded level's levelId plus 1. GameConfig's static id, saved level
        // info and level asset from Resources at levels/level_N are all replaced before
        // navigating.
        int levelId = GameConfig.GetInstance().config.levelId + 1;
        GameConfig.LevelId = levelId;
        GameConfig.GetInstance().data = UserData.GetInstance().GetLevelInfo(levelId);
        GameConfig.GetInstance().config = Resources.Load("levels/level_" + levelId) as LevelInfo;
        SDKManager.HideNative();

        if (SDKManager.IsGiftAvilable())
        {
            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "map");
        }
        else
            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "game");     
    }
    public void OnClickMenu()
    {
        SDKManager.HideNative();
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "map");
    }
}
