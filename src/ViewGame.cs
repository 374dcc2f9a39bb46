/*
 * In-battle HUD that reacts to MSGCenter messages from the battle flow. It keeps the arrow and
 * score counters, the distance label and the score bar in step with GameConfig, and shows or hides
 * the direction display as the power, Laikai and shoot handlers fire. It also opens the pause,
 * stage info, win, lose, rate, revive and earn panels as siblings of itself. Start hands the
 * PowerButton to the scene's LookCamera, places the copper and silver markers along the score bar
 * and fades the canvas in. OnDestroy undoes the registrations made in Awake and the layer push and
 * SDK scene entry made in Start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewGame : MonoBehaviour, LayerOderInterface
{
    public Button pause;
    public Text ArrowTxt;
    public Text BullTxt;
    public Text TargetTxt1;
    public Text TargetTxt2;
    public Text TargetTxt3;
    public Text MeterTxt;
    public Image ScoreProgress;
    public RectTransform CopperFlag;
    public RectTransform SilverFlag;
    public RectTransform GoldFlag;
    public Transform DirDisplay;
    public Text angle;
    public Image TouchArea;
    public GameObject MeterFrame;
    public PowerButton Power;
    public GameObject angleText;
    public GameObject strenthText;
    public Guide guide;
    public CanvasGroup canvas;
    /// <summary>
    /// Each message name here is paired with a handler below, and OnDestroy removes the same pairs,
    /// so a new subscription needs its matching Remove as well.
    /// </summary>
    private void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_DidDagong", OnDidDagong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_LaikaiBegin", OnLagongBegin);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_BackToDagong", OnBackToDagong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_Ready", OnReady);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_ShowWin", ShowWin);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_ShowLose", ShowLose);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_DidLaikai", OnDidLakai);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_DidShoot", OnDidShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_StartGame", OnStartGame);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_ArrowNum", UpdateArrowNum);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_BullNum", UpdateBullNum);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_GameUIRefresh", RefreshUI);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_ShowRevive", OnShowRevive);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_ShowRate", OnShowRate);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_VideoSuccess", OnVideoSuccess);
    }
    private void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_DidDagong", OnDidDagong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_LaikaiBegin", OnLagongBegin);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_BackToDagong", OnBackToDagong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_Ready", OnReady);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_ShowWin", ShowWin);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_ShowLose", ShowLose);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_DidLaikai", OnDidLakai);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_DidShoot", OnDidShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_StartGame", OnStartGame);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_ArrowNum", UpdateArrowNum);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_BullNum", UpdateBullNum);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_GameUIRefresh", RefreshUI);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_ShowRevive", OnShowRevive);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_ShowRate", OnShowRate);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_VideoSuccess", OnVideoSuccess);
        LayerOderManager.GetInstance().Remove(this);
        SDKManager.ExitScene("GameLayer");
    }
    private void Start()
    {
        // LookCamera is read from the SceneBattle component on ManagerScene.CurScene, so CurScene
        // must already point at the battle scene when this view starts; Power is assigned before
        // SetCallBack is called.
        ManagerScene.CurScene.GetComponent<SceneBattle>().LookCamera.Power = Power;
        ManagerScene.CurScene.GetComponent<SceneBattle>().LookCamera.SetCallBack();
        LayerOderManager.GetInstance().Push(this);
        SDKManager.EnterScene("GameLayer");
        // Marker x maps a score's fraction of the gold target onto a 334-unit bar centred on 0: x
        // = rate * 334 - 167. With taskOneScore 10 and taskThreeScore 40, rate is 0.25 and the
        // copper flag sits at x = -83.5. The float cast keeps the division from truncating to 0.
        float CopperRate = (float)GameConfig.GetInstance().config.taskOneScore / GameConfig.GetInstance().config.taskThreeScore;
        float SilverRate = (float)GameConfig.GetInstance().config.taskTwoScore / GameConfig.GetInstance().config.taskThreeScore;
        CopperFlag.anchoredPosition = new Vector2(CopperRate * 334 - 167, CopperFlag.anchoredPosition.y);
        SilverFlag.anchoredPosition = new Vector2(SilverRate * 334 - 167, SilverFlag.anchoredPosition.y);
        // Each target label is placed 24 units left of its flag and keeps its own y; the gold
        // label keeps its prefab position.
        TargetTxt1.GetComponent<RectTransform>().anchoredPosition = new Vector2(CopperFlag.anchoredPosition.x - 24, TargetTxt1.GetComponent<RectTransform>().anchoredPosition.y);
        TargetTxt1.text = GameConfig.GetInstance().config.taskOneScore.ToString();
        TargetTxt2.GetComponent<RectTransform>().anchoredPosition = new Vector2(SilverFlag.anchoredPosition.x - 24, TargetTxt2.GetComponent<RectTransform>().anchoredPosition.y);
        TargetTxt2.text = GameConfig.GetInstance().config.taskTwoScore.ToString();
        TargetTxt3.text = GameConfig.GetInstance().config.taskThreeScore.ToString();

        // Only screens wider than 1920 pixels move the display: a 2560-wide screen gives ratio
        // 0.75 and y = 0.75 * height * 0.431. Narrower screens keep the prefab position.
        float ratio = 1920.0f / Screen.width;
        if (ratio < 1.0f)
            DirDisplay.position = new Vector3(204.864f, ratio * Screen.height * 0.431f, 0);

        // Fills the counters and distance label from the current GameConfig without waiting for a
        // refresh message.
        RefreshUI(null);

        SDKManager.ShowBanner();
        canvas.DOFade(1.0f, 1.0f).SetEase(Ease.Linear);
    }
    public void OnBack()
    {
        OnPauseClick();
    }
    public void OnStartGame(object data)
    {
        RefreshUI(null);

        SDKManager.StartLevel(GameConfig.GetInstance().config.levelId);
        SDKManager.EnterScene("GameLayer");

        GameObject StageInfoPanel = Instantiate(LoadingManager.GetInstance().GetObject(@"prefab/ui/stageinfoPanel")) as GameObject;
        StageInfoPanel.transform.SetParent(transform.parent, false);
    }
    /// <summary>
    /// The message data is ignored. The distance is truncated, not rounded, so 57.9 shows as 57m.
    /// </summary>
    public void RefreshUI(object data)
    {
        UpdateArrowNum(null);
        UpdateBullNum(null);
        MeterTxt.text = ((int)GameConfig.GetInstance().config.TargetDistance).ToString() + "m";
    }
    private void Update()
    {
        // The display updates only while it is active. flag multiplies the stored angle, so its
        // sign sets the direction: with angle 12.34 and flag -1 the label reads -12.3, and under
        // the default control setting the display rotates by -12.3 degrees.
        if (DirDisplay.gameObject.activeSelf)
        {
            float dir = GameConfig.GetInstance().angle * GameConfig.GetInstance().flag;
            angle.text = string.Format("{0:F1}", dir) + "゜";

            // The contrl preference defaults to 1 when unset; any other stored value mirrors the
            // rotation.
            if (PlayerPrefs.GetInt("contrl", 1) == 1)
                DirDisplay.eulerAngles = new Vector3(0, 0, dir);
            else
                DirDisplay.eulerAngles = new Vector3(0, 0, -dir);
        }
    }
    public void OnClickBack()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "map");
    }
    public void OnClickShoot()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_Shoot", null);
    }
    public void OnPauseClick()
    {
        // pause.interactable also gates OnBack. It is cleared on Msg_LaikaiBegin and set again on
        // Msg_BackToDagong and Msg_Ready, so in between neither the button nor OnBack opens a
        // pause panel.
        if (pause.interactable)
        {
            string path = @"prefab/ui/pausePanel";

            if (SDKManager.IsNativeAble())
                path = @"prefab/ui/pausePanel1";

            GameObject PausePanel = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
            PausePanel.transform.SetParent(transform.parent, false);
        }
    }
    /// <summary>
    /// Guide steps run only on level 1 with GameConfig.guide equal to 1: Step1 comes from OnReady,
    /// Step2 from here, and GuideOver after a shot.
    /// </summary>
    public void OnPowerDown()
    {
        if (GameConfig.LevelId == 1 && GameConfig.guide == 1)
        {
            guide.Step2();
        }
        DirDisplay.gameObject.SetActive(true);
        angleText.SetActive(true);
        strenthText.SetActive(true);
        MeterFrame.SetActive(true);
        MeterTxt.gameObject.SetActive(true);


    }
    /// <summary>
    /// Hides only the direction display and its two labels; MeterFrame and MeterTxt stay visible
    /// after release.
    /// </summary>
    public void OnPowerUp()
    {
        DirDisplay.gameObject.SetActive(false);
        angleText.SetActive(false);
        strenthText.SetActive(false);
    }
    public void UpdateArrowNum(object data)
    {
        ArrowTxt.text = GameConfig.GetInstance().ArrowNum.ToString() + "/" + GameConfig.GetInstance().config.arrowNum;
    }
    /// <summary>
    /// The text shows TotalBull against taskOneScore, while the bar fills against taskThreeScore
    /// and is clamped to 1. With TotalBull 45 and taskThreeScore 40, the fraction 1.125 becomes 1.
    /// </summary>
    public void UpdateBullNum(object data)
    {
        BullTxt.text = GameConfig.GetInstance().TotalBull.ToString() + "/" + GameConfig.GetInstance().config.taskOneScore;
        float Progress = (float)GameConfig.GetInstance().TotalBull / GameConfig.GetInstance().config.taskThreeScore;
        Progress = Progress > 1 ? 1 : Progress;
        ScoreProgress.fillAmount = Progress;
    }
    public void OnShowRate(object data)
    {
        GameObject RatePanel = Instantiate(LoadingManager.GetInstance().GetObject(@"prefab/ui/ratePanel")) as GameObject;
        RatePanel.transform.SetParent(transform.parent, false);
        // Moving the rate, revive and earn panels to the last sibling keeps them drawn above the
        // other children of the parent.
        RatePanel.transform.SetAsLastSibling();
    }
    public void OnShowRevive(object data)
    {
        GameObject RevivePanel = Instantiate(LoadingManager.GetInstance().GetObject(@"prefab/ui/revivePanel")) as GameObject;
        RevivePanel.transform.SetParent(transform.parent, false);
        RevivePanel.transform.SetAsLastSibling();
    }
    public void OnLagongBegin(object data)
    {
        pause.interactable = false;
        RefreshUI(null);
    }
    public void OnDidDagong(object data)
    {
        Power.SetCanTouch();
    }
    public void OnBackToDagong(object data)
    {
        pause.interactable = true;
        RefreshUI(null);
    }
    /// <summary>
    /// Besides unlocking pause, this re-enables raycasts on TouchArea and starts guide step 1 when
    /// it applies.
    /// </summary>
    public void OnReady(object data)
    {
        pause.interactable = true;
        RefreshUI(null);
        TouchArea.raycastTarget = true;
        Guide1();
    }
    public void Guide1()
    {
        if (GameConfig.LevelId == 1 && GameConfig.guide == 1)
        {
            guide.Step1();
        }
    }
    public void OnVideoSuccess(object data)
    {
        // Only a video shown for the revive position opens the earn panel; other positions are
        // ignored here.
        if(SDKManager.videoPos == "revive")
        {
            GameObject GetPanel = Instantiate(LoadingManager.GetInstance().GetObject(@"prefab/ui/earnPanel")) as GameObject;
            GetPanel.transform.SetParent(transform.parent, false);
            GetPanel.transform.SetAsLastSibling();
        }
    }
    public void OnDidLakai(object data)
    {
        DirDisplay.gameObject.SetActive(true);
    }
    public void OnDidShoot(object data)
    {
        DirDisplay.gameObject.SetActive(false);
        if (GameConfig.LevelId == 1 && GameConfig.guide == 1)
        {
            guide.GuideOver();
        }
    }
    /// <summary>
    /// Native-capable builds load the prefab with a 1 suffix, such as prefab/ui/winPanel1, and
    /// ShowLose follows the same rule.
    /// </summary>
    public void ShowWin(object data)
    {
        string path = @"prefab/ui/winPanel";

        if (SDKManager.IsNativeAble())
            path += "1";

        GameObject WinPanel = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
        WinPanel.transform.SetParent(transform.parent, false);
    }
    public void ShowLose(object data)
    {
        string path = @"prefab/ui/losePanel";

        if (SDKManager.IsNativeAble())
            path += "1";

        GameObject LosePanel = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
        LosePanel.transform.SetParent(transform.parent, false);
    }
}
