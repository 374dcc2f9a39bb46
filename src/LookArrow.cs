/*
 * Positions this transform through a shot cycle, driven by message-center events. While Free is
 * set, RotateH turns this transform. While Lakai is set, RotateH turns the Hero instead, and
 * RotateV sets the Hero's Blend parameter; SetCallBack routes the power button's callback to
 * RotateV. While Shoot is set, LateUpdate chases Target. When the camera-return message arrives,
 * DelayGotoNormalView tweens back to originPos, restores Free and broadcasts Msg_Ready. Start and
 * OnRetry place the transform at a spot derived from the configured hitable distance.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LookArrow : MonoBehaviour {

    private Vector3 originPos;
    private Vector3 originRotation;
    public Animator Hero { get;set; }

    private Tweener lakaiTweener;
    private Tweener lakaiRotateTweener;


    private Tweener normalTweener;
    private Tweener normalRotateTweener;
    public bool Lakai { get; set; }

    public bool Free { get; set; }
    public bool Shoot { get; set; }

    private bool returned;

    private float r = 209.5f;

    public Transform HandArrow { get; set; }

    public float RotateSpeed = 20;


    private float smoothing = 5f;
    public Transform Target { get; set; }

    public PowerButton Power { get; set; }

    private void Awake()
    {
        // originPos is where DelayGotoNormalView returns to. OnChangeContrl mirrors its X value
        // and the Y rotation.
        originPos = new Vector3(-22.5f, 2.51f, -8f);
        originRotation = new Vector3(0, 0, 0);
        // Each registration is undone in OnDestroy using the same name and the same method.
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_Retry", OnRetry);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_LaikaiBegin", OnBeginLakai);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_DidLaikai", OnDidLakai);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_DidShoot", OnDidShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_Shoot", OnShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_LaGong", OnLaGong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_CameReturn", OnCamReturn);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_ChangeContrl", OnChangeContrl);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_WinAnim", OnWinAnim);
    }

    private void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_Retry", OnRetry);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_LaikaiBegin", OnBeginLakai);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_DidLaikai", OnDidLakai);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_DidShoot", OnDidShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_Shoot", OnShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_LaGong", OnLaGong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_CameReturn", OnCamReturn);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_ChangeContrl", OnChangeContrl);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_WinAnim", OnWinAnim);
    }

	// Use this for initialization
	void Start () {
        // Places the transform 1.4 units short of PreLen plus HitableDistance on X, at originPos
        // height and Z 0, facing yaw 90. OnRetry repeats this placement.
        transform.position = new Vector3(GameConfig.PreLen + GameConfig.GetInstance().config.HitableDistance - 1.4f, originPos.y, 0);
        transform.eulerAngles = new Vector3(0, 90, 0);
        Free = true;
	}

    public void SetCallBack()
    {
        // Power must already be assigned when this is called. After the call, the power button's
        // callback drives RotateV.
        Power.callBack = RotateV;
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    void LateUpdate()
    {
        if (Shoot && Target != null)
        {
            // While chasing, height is clamped to 0.5 to 3 and Z is pinned at -8, so only X and
            // the clamped Y follow the target.
            float y = Mathf.Clamp(Target.position.y, 0.5f, 3f);

            Vector3 target = new Vector3(Target.position.x, y, -8f);
           
            transform.position = Vector3.Lerp(transform.position, target, smoothing * Time.deltaTime);
        }
    }





    public void RotateH(int dir)
    {
        if (Free)
        {
            float value;
            // The yaw is first wrapped from 0..360 into -180..180, then clamped to -60..30.
            // Examples: yaw 350 becomes -10, and the yaw of 90 set in Start becomes 30 on the
            // first call while Free.
            value = transform.localEulerAngles.y + 0.5f * dir * RotateSpeed * Time.deltaTime;
            if (value > 180)
            {
                value -= 360;
            }

            value = value < -180 + 120 ? -180 + 120 : value;
            value = value > 180 - 150 ? 180 - 150 : value;

            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, value, transform.localEulerAngles.z);

        }
        if (Lakai && Hero != null)
        {
            float value;
            value = Hero.transform.localEulerAngles.y + 0.5f * dir * RotateSpeed * Time.deltaTime;
            if (value > 180)
            { 
                value -= 360;
            }

          
            // After the same wrap, the Hero's yaw is kept between -16 and 15 degrees.
            value = value < -180+164 ? -180+164 : value;
            value = value > 15 ? 15 : value;
            Hero.transform.localEulerAngles = new Vector3(Hero.transform.localEulerAngles.x, value, Hero.transform.localEulerAngles.z);
        }
    }

    public void RotateV(float angle)
    {
        if ( Lakai && Hero != null)
        {
            float value = angle;
            // angle is clamped to 0..1 before it is written to Blend. Example: 1.3 becomes 1.
            value = value > 1 ? 1 : value;
            value = value < 0 ? 0 : value;
            Hero.SetFloat("Blend", value);
        }
    }

    public void OnWinAnim(object data)
    {
        transform.DOMove(new Vector3(0, 1.4f, -33f), 0.5f).SetEase(Ease.InSine);
        transform.DORotate(new Vector3(0, -164, 0), 0.5f, RotateMode.Fast).SetEase(Ease.InSine);
    }

    public void DelayGotoNormalView(float t)
    {
        if (lakaiTweener != null) {
            lakaiTweener.Kill();
            lakaiTweener = null;
        }

        // The Hero gets Blend 0.25 and turns back to yaw 90 over 0.3 s. Meanwhile this transform
        // waits 1 s, tweens to originPos over t, and after another t sets Free and sends
        // Msg_Ready. With t = 1.5 from OnCamReturn, that totals 4 s.
        Hero.SetFloat("Blend", 0.25f);
        Hero.transform.DORotate(new Vector3(0, 90, 0), 0.3f);

        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(1.0f);
        sequence.AppendCallback(() =>
        {
            transform.DOMove(originPos, t);
            transform.DORotate(originRotation, t, RotateMode.Fast);
        });
        sequence.AppendInterval(t);
        sequence.AppendCallback(() =>
        {
            Free = true;
            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_Ready", null);
        });
        sequence.SetAutoKill(true);
        sequence.Play();
    }

    public void OnBeginLakai(object data)
    {
        
        Free = false;
        Lakai = false;
    }

    public void OnDidLakai(object data)
    {
        // Lakai turns on only at the end of the current frame, so Hero rotation and Blend input
        // take effect from the next frame.
        StartCoroutine(DelayLakai());
        
    }

    IEnumerator DelayLakai() {
        yield return new WaitForEndOfFrame();        
        Lakai = true;
        Free = false;
    }

    public void OnDidShoot(object data)
    { 
        returned = false;
        Lakai = false;
        Shoot = true;
        // Passing true keeps the current world pose, so the LateUpdate chase starts from where the
        // transform is now.
        transform.SetParent(null,true);
    }

    public void OnShoot(object data)
    {
    }

    public void OnLaGong(object data)
    { 
    
    }



    public void OnRetry(object data)
    {
        Shoot = false;
        Lakai = false;
        transform.position = new Vector3(GameConfig.PreLen + GameConfig.GetInstance().config.HitableDistance - 1.4f, originPos.y, 0);
        transform.eulerAngles = new Vector3(0, 90, 0);
    }
    public void OnCamReturn(object data)
    {
        // returned stops the return sequence from starting twice for one shot. OnDidShoot clears
        // it again.
        if (!returned) { 

            Shoot = false;
            returned = true;
            DelayGotoNormalView(1.5f);
        }
    }

    public void OnChangeContrl(object data)
    {
        // Mirrors the home pose across X and snaps there at once. Example: x of -22.5 becomes
        // 22.5, and a yaw of 0 stays 0.
        originPos.x *= -1;
        originRotation.y *= -1;
        transform.position = originPos;
        transform.eulerAngles = originRotation;


    }
}
