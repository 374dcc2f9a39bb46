/*
 * Turns a press-and-drag into a shot: the press anchors touchPoint, and dragging places movePoint
 * relative to that anchor. Update turns the drag length into GameConfig strength and the progress
 * display, while OnPointMove turns the drag direction into a value from 0 to 1 passed to callBack.
 * Release either records the strength and broadcasts Msg_Shoot or, with zero strength, sends
 * Msg_BackToDagong. Input is gated by ready, which the message handlers switch on and off, and by
 * canTouch. When CanShoot is false, OnReady ends the level with a win, rating, revive or lose
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerButton : MonoBehaviour
{
    public delegate void CallBack(float f);

    /// <summary>
    /// Set by Msg_Ready when CanShoot allows it and by Msg_ContinueGame, cleared by Msg_DidShoot
    /// and Msg_Retry; press, drag and release all require it.
    /// </summary>
    private bool ready;

    private bool touch;

    private float counter;

    public Image Progress;
    public Text power;
    public Text oldPower;

    public RectTransform touchPoint;

    public RectTransform movePoint;

    public CallBack callBack;

    public ViewGame parent;

    public RectTransform line;

    /// <summary>
    /// True from an accepted press until release, so a further press cannot move the anchor
    /// mid-drag.
    /// </summary>
    private bool inMove;

    private bool canTouch = true;

    /// <summary>
    /// Drag distance beyond the dead zone r that maps to full strength.
    /// </summary>
    private float limite = 400f;

    /// <summary>
    /// Dead-zone radius around the anchor; shorter drags give zero strength.
    /// </summary>
    private float r = 80.5f;

    /// <summary>
    /// Read from the "contrl" preference on each press; 2 mirrors x coordinates.
    /// </summary>
    private int contrl = 1;

    private void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_DidDagong", OnDidDagong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_LaikaiBegin", OnLakaiBegin);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_DidLaikai", OnDidLakai);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_DidShoot", OnDidShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_Ready", OnReady);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_ContinueGame", OnContinue);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_Retry", OnRetry);
    }

    private void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_DidDagong", OnDidDagong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_LaikaiBegin", OnLakaiBegin);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_DidLaikai", OnDidLakai);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_DidShoot", OnDidShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_Ready", OnReady);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_ContinueGame", OnContinue);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_Retry", OnRetry);
    }

    private void Start()
    {

    }

    public void SetCanTouch()
    {
        canTouch = true;
    }

    private void Update()
    {
        if (touch)
        {
            // Example: movePoint at (0, 280.5) gives 280.5 − 80.5 = 200, and rate 200 / 400 = 0.5,
            // so strength is half of StrenthLimite and the bar is half filled; distances under r
            // clamp to 0 and those over r + 400 clamp to 1.
            float actDist = Vector2.Distance(Vector2.zero, movePoint.anchoredPosition) - r;
            actDist = actDist < 0 ? 0 : actDist;
            actDist = actDist > limite ? limite : actDist;
            float rate = actDist / limite;
            GameConfig.GetInstance().strenth = GameConfig.StrenthLimite * rate;
            Progress.fillAmount = rate;
            power.text = string.Format("{0:P1}", rate);
        }
    }

    public void OnPointerDown()
    {
        if (inMove)
        {
            return;
        }
        contrl = PlayerPrefs.GetInt("contrl", 1);
        if (ready && canTouch)
        {
            inMove = true;
            parent.OnPowerDown();
            GameConfig.GetInstance().ShouldDraw = true;
            touch = true;
            touchPoint.gameObject.SetActive(true);
            Vector2 pos = new Vector2();
            // Scales screen pixels to a 1920-wide reference and applies the same factor to height;
            // for example, a 1280×720 screen gives c = 1.5 and y up to 1080.
            float c = 1920f / Screen.width;
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                pos = Camera.main.ScreenToViewportPoint(Input.GetTouch(0).position);
                if (contrl == 1)
                {
                    touchPoint.anchoredPosition = new Vector2(1920f * pos.x, c * Screen.height * pos.y);
                }
                else
                {
                    // Mirrored layout: a viewport x of 0.25 stores 1440 instead of 480.
                    touchPoint.anchoredPosition = new Vector2(1920f - 1920f * pos.x, c * Screen.height * pos.y);
                }
            }
            else
            {
                pos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                if (contrl == 1)
                {
                    touchPoint.anchoredPosition = new Vector2(1920f * pos.x, c * Screen.height * pos.y);
                }
                else
                {
                    touchPoint.anchoredPosition = new Vector2(1920f - 1920f * pos.x, c * Screen.height * pos.y);
                }
            }
            // Starting movePoint at the anchor keeps strength at zero until the first drag event.
            movePoint.anchoredPosition = Vector2.zero;

            MicData data = new MicData("pull");

            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("PLAY_EFFECT", data);

            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_LaGong");
        }
    }

    public void OnPointMove()
    {
        if (!inMove || !ready)
        {
            return;
        }
        Vector2 pos = new Vector2();
        float c = 1920f / Screen.width;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            pos = Camera.main.ScreenToViewportPoint(Input.GetTouch(0).position);
            if (contrl == 1)
            {
                movePoint.anchoredPosition = new Vector2(1920f * pos.x, c * Screen.height * pos.y) - touchPoint.anchoredPosition;
            }
            else
            {
                // touchPoint holds the mirrored x, so it is mirrored back before subtracting,
                // which leaves movePoint as the offset in unmirrored coordinates.
                Vector2 tp = touchPoint.anchoredPosition;
                tp.x = 1920f - tp.x;
                tp = new Vector2(1920f * pos.x, c * Screen.height * pos.y) - tp;
                movePoint.anchoredPosition = tp;
            }
        }
        else
        {
            pos = Camera.main.ScreenToViewportPoint(Input.mousePosition);

            if (contrl == 1)
            {
                movePoint.anchoredPosition = new Vector2(1920f * pos.x, c * Screen.height * pos.y) - touchPoint.anchoredPosition;
            }
            else
            {
                Vector2 tp = touchPoint.anchoredPosition;
                tp.x = 1920f - tp.x;
                tp = new Vector2(1920f * pos.x, c * Screen.height * pos.y) - tp;
                movePoint.anchoredPosition = tp;
            }
        }
        
        // Maps direction to 0–1: x is folded to the left so left and right drags match, giving 0
        // straight down, 0.5 horizontal and 1 straight up. E.g. (0, −100): Angle 90, 180 − 90 =
        // 90, below the anchor so 90 − 90 = 0; (−100, 0): Angle 180, giving 0, then 0 + 90 = 90
        // and 90 / 180 = 0.5.
        Vector2 to = movePoint.anchoredPosition;
        if (to.x > 0)
        {
            to.x *= -1;
        }
        float angle = Vector2.Angle(new Vector2(1, 0), to);
        angle = 180 - angle;
        angle = angle > 90 ? 90 : angle;
        if (movePoint.anchoredPosition.y < 0)
        {
            angle = 90 - angle;
            angle = angle < 0 ? 0 : angle;
        }
        else
        {
            angle = angle > 90 ? 90 : angle;
            angle += 90;
        }
        angle /= 180;

        if (callBack != null)
        {
            callBack(angle);
        }

    }

    public void OnPointerUp()
    {
        if (!ready)
        {
            return;
        }
        // On mobile the drag ends only when the first touch's phase is Ended; otherwise inMove
        // stays true and the release is ignored. Other platforms always end it.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    inMove = false;
                }
            }
        }
        else
        {
            inMove = false;
        }
        if (inMove)
        {
            return;
        }

        parent.OnPowerUp();
        GameConfig.GetInstance().ShouldDraw = false;
        // A positive strength means the drag left the dead zone; it is kept as oldStrenth, and the
        // marker line moves to 333 × rate, e.g. 166.5 at 50%.
        if (GameConfig.GetInstance().strenth > 0)
        {
            GameConfig.GetInstance().oldStrenth = GameConfig.GetInstance().strenth;
            float rate = GameConfig.GetInstance().oldStrenth / GameConfig.StrenthLimite;
            oldPower.text = string.Format("{0:P1}", rate);
            line.anchoredPosition = new Vector2(line.anchoredPosition.x, 333 * rate);
            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_Shoot");
        }
        else
        {
            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_BackToDagong");
            parent.Guide1();
        }
        // Reset in both branches, so Update stops writing strength after release.
        touch = false;
        Progress.fillAmount = 0;
        touchPoint.gameObject.SetActive(false);
    }

    public void OnDidDagong(object data)
    {
        canTouch = true;
    }

    public void OnLakaiBegin(object data)
    {

    }

    public void OnDidLakai(object data)
    {

    }

    public void OnDidShoot(object data)
    {
        ready = false;
    }

    public void OnContinue(object data)
    {
        ready = true;
    }

    public void OnRetry(object data)
    {
        ready = false;
    }

    public void OnReady(object data)
    {
        // When CanShoot is false the level ends: reaching taskOneScore counts as a win, anything
        // less as a failure.
        if (GameConfig.GetInstance().CanShoot())
        {
            ready = true;
        }
        else
        {
            if (GameConfig.GetInstance().TotalBull >= GameConfig.GetInstance().config.taskOneScore)
            {
                GameConfig.GetInstance().CalResult();
                SDKManager.overNum++;
                SDKManager.FinishLevel(GameConfig.GetInstance().config.levelId);
                if (UserData.GetInstance().IsLevelUnlock(GameShare.RateLevel))
                {
                    SDKManager.winNUm++;
                }
                else
                {
                    // Before the rating level is unlocked, the win count is set from the latest
                    // level instead of incremented.
                    SDKManager.winNUm = UserData.GetInstance().GetLatestLevel() -1;
                }
                // The rating prompt replaces the win screen only if no rating was recorded, the
                // rating level is unlocked and winNUm is a multiple of 5 above 1, e.g. 5 or 10.
                if (PlayerPrefs.GetInt("HaveRate", 0) == 0 && UserData.GetInstance().IsLevelUnlock(GameShare.RateLevel) && SDKManager.winNUm % 5 == 0 && SDKManager.winNUm > 1)
                {
                    BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_ShowRate");
                }
                else
                {
                    BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_ShowWin");
                }
            }
            else
            {
                SDKManager.FailLevel(GameConfig.GetInstance().config.levelId);
                SDKManager.overNum++;
                // Revive is offered only while reviveNum is positive and SDKManager.IsVedioAble()
                // returns true; otherwise the lose screen is shown.
                if (GameConfig.GetInstance().reviveNum>0 && SDKManager.IsVedioAble())
                {
                    BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_ShowRevive");
                }
                else
                {
                    BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_ShowLose");
                } 
            }
        }
    }
}
