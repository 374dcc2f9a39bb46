using UnityEngine;

/// <summary>
/// The hero's shooting acts, sent as its animations would: drawing the bow on Msg_LaGong, the
/// release on Msg_Shoot, and nocking the next arrow on Msg_Ready or Msg_BackToDagong.
/// </summary>
public class HeroAct : MonoBehaviour
{
    Animator anim;

    CombineHero hero;

    /// <summary>
    /// True from the draw until the release or the nock; a shoot without a drawn bow is ignored.
    /// </summary>
    bool lakai = false;

    void Awake()
    {
        anim = GetComponent<Animator>();
        hero = GetComponent<CombineHero>();
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_LaGong", OnLaGong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_Shoot", OnShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_Ready", OnDagong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_BackToDagong", OnDagong);
    }

    void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_LaGong", OnLaGong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_Shoot", OnShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_Ready", OnDagong);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_BackToDagong", OnDagong);
    }

    public void OnLaGong(object data)
    {
        lakai = true;
        anim.SetBool("Lakai", true);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_LaikaiBegin");
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_DidLaikai");
    }

    public void OnShoot(object data)
    {
        if (!lakai)
        {
            return;
        }
        lakai = false;
        anim.SetBool("Lakai", false);
        anim.SetTrigger("Shoot");
        GameConfig.GetInstance().Shoot();
        hero.EnbaleArrow(false);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_DidShoot");
    }

    public void OnDagong(object data)
    {
        lakai = false;
        anim.SetBool("Lakai", false);
        anim.SetTrigger("Dagong");
        hero.EnbaleArrow(true);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_DidDagong");
    }
}
