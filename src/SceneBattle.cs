/*
 * Builds and runs one shooting stage. Start picks a UI panel from the "contrl" preference and
 * spawns the scene backdrop, hero, target and hit object from GameConfig. It then starts the fight
 * music, resets the current data and broadcasts Msg_StartGame. After that, play moves through
 * MSGCenter messages: Msg_Sight flies the camera out and back and then sends Msg_Ready,
 * Msg_LaikaiBegin spawns a fresh arrow, Msg_CombineHero turns on curve drawing, and Msg_DidShoot
 * places and fires the arrow. Msg_Retry tears the round down and rebuilds it, and the `first` flag
 * keeps each round's first Msg_Ready from replacing the hit object.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SceneBattle : SceneBase
{
    /// <summary>
    /// Receives the hero's hand-arrow transform in OnHeroCombined, draws its curve every LateUpdate
    /// once drawReady is set, and is handed to each new arrow.
    /// </summary>
    public DrawGravityCurve Drawer;

    /// <summary>
    /// Shared with every arrow built in SetArrow and cleared with HideAll on retry.
    /// </summary>
    public BallDrawer ballDrawer;

    /// <summary>
    /// The current control panel; OnChangeContrl destroys it and builds the other layout.
    /// </summary>
    GameObject panel;

    GameObject cj;

    Transform table;

    Transform hitable;

    /// <summary>
    /// The arrow waiting to be fired; SetArrow destroys the previous one before making a new one,
    /// so this holds at most one.
    /// </summary>
    Transform ArrowShoot;

    public CombineHero Hero { get; set; }

    List<Transform> arrows = new List<Transform>();

    public LookArrow LookCamera;

    /// <summary>
    /// Set by OnHeroCombined and cleared on retry; it gates the per-frame curve drawing.
    /// </summary>
    bool drawReady = false;

    /// <summary>
    /// True at the start of each round, so the first Msg_Ready keeps the hit object Sethitable
    /// already made; later Msg_Ready messages may replace it.
    /// </summary>
    bool first = true;

	// Use this for initialization
	void Awake ()
	{
        // Registering in Awake puts every handler in place before Start runs; each name and
        // handler pair here has a matching Remove in OnDestroy.
        MSGCenter.GetInstance ().Register ("Msg_BackToDagong", BackToDagong);
        MSGCenter.GetInstance().Register("Msg_Ready" , OnReady);

        MSGCenter.GetInstance().Register("Msg_Sight", OnSight);
        MSGCenter.GetInstance().Register("Msg_PopCoinNotEnough", OnPopCoinNotEnough);

        MSGCenter.GetInstance().Register("Msg_Retry", OnRetry);

        MSGCenter.GetInstance().Register("Msg_CombineHero", OnHeroCombined);
        MSGCenter.GetInstance().Register("Msg_DidShoot", OnDidShoot);

        MSGCenter.GetInstance().Register("Msg_LaikaiBegin", OnLakaiBegin);

        MSGCenter.GetInstance().Register("Msg_ChangeContrl", OnChangeContrl);
	}

    void OnDestroy(){
        // Removes the same nine pairs registered in Awake; any message added there needs its
        // removal here too.
        MSGCenter.GetInstance ().Remove ("Msg_BackToDagong", BackToDagong);
        MSGCenter.GetInstance().Remove("Msg_Ready" , OnReady);

        MSGCenter.GetInstance().Remove("Msg_Sight", OnSight);
        MSGCenter.GetInstance().Remove("Msg_PopCoinNotEnough", OnPopCoinNotEnough);

        MSGCenter.GetInstance ().Remove ("Msg_Retry", OnRetry);

        MSGCenter.GetInstance().Remove("Msg_CombineHero", OnHeroCombined);
        MSGCenter.GetInstance().Remove("Msg_DidShoot", OnDidShoot);

        MSGCenter.GetInstance().Remove("Msg_LaikaiBegin", OnLakaiBegin);

        MSGCenter.GetInstance().Remove("Msg_ChangeContrl", OnChangeContrl);
    }

	// Use this for initialization
	void Start ()
	{
        // SettingPanel reads CurScene to find the UIRoot for its tip popup.
        ManagerScene.CurScene = transform;

        first = true;
        // "contrl" defaults to 1 when unset, which loads gamePanel; any other value (SettingPanel
        // writes 2) loads gamePanelright.
        if (PlayerPrefs.GetInt("contrl", 1) == 1){
            panel = (GameObject)GameObject.Instantiate (LoadingManager.GetInstance().GetObject ("prefab/ui/gamePanel"));
            panel.transform.SetParent (UIRoot, false);
        }else{            
            panel = (GameObject)GameObject.Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/gamePanelright"));
            panel.transform.SetParent(UIRoot, false);   
        }
                 
        // All scene objects exist before the current data is reset and Msg_StartGame goes out.
        SetCJ ();
        SetHero();
        SetTable();
        Sethitable();

        MicData data = new MicData ("Fight", true);
        MSGCenter.GetInstance ().RunListener ("PLAY_BGM", data);

        GameConfig.GetInstance().InitCurData();

        MSGCenter.GetInstance().RunListener("Msg_StartGame", null);
	}

    void LateUpdate()
    {
        // LateUpdate runs after animation has posed the hero, so the curve follows the hand's pose
        // for this frame.
        if(drawReady){
            Drawer.DrawCurve();    
        }
    }

    public void OnSight(object data){
        // pos0 is the camera's resting spot. startPos and hitPos both use x = PreLen +
        // HitableDistance, the hit object's x. hitPos stops 2.5 short of that at z 0, and startPos
        // is at z -8.
        Vector3 pos0 = new Vector3(-22.5f, 2.51f, -8.0f);
        Vector3 startPos = new Vector3 (GameConfig.PreLen + GameConfig.GetInstance().config.HitableDistance ,pos0.y, -8.0f);
        Vector3 hitPos = new Vector3(GameConfig.PreLen + GameConfig.GetInstance().config.HitableDistance - 2.5f, pos0.y, 0.0f);

        // Timeline: a 1 s linear move to hitPos, then a callback that starts separate 2.5 s move
        // and rotate tweens. A 3.5 s interval covers those plus a 1 s hold, then a 1 s return to
        // pos0, and only then Msg_Ready, about 5.5 s in all.
        Sequence s = DOTween.Sequence();
        s.Append(LookCamera.transform.DOMove(hitPos, 1.0f).SetEase(Ease.Linear));
        s.AppendCallback(() => {
            LookCamera.transform.DOMove(startPos, 2.5f).SetEase(Ease.InOutExpo);
            LookCamera.transform.DORotate(new Vector3(0,0,0), 2.5f).SetEase(Ease.InOutExpo);
        });
        s.AppendInterval(3.5f);
        s.Append(LookCamera.transform.DOMove(pos0,1.0f).SetEase(Ease.InOutExpo));
        s.AppendCallback(()=>{
            MSGCenter.GetInstance().RunListener("Msg_Ready",null);
        });
        s.SetAutoKill(true).Play();
    }

    /// <summary>
    /// Destroys arrows and hero, stops drawing and resets `first`, then rebuilds the hero and hit
    /// object. The backdrop and table stay. Drawing stays off until Msg_CombineHero arrives again.
    /// </summary>
    public void OnRetry(object data){
        DestroyAllArrows();
        DestroyHero();
        drawReady = false;
        Drawer.StartDraw = false;
        ballDrawer.HideAll();

        first = true;

        SetHero();
        Sethitable();
        GameConfig.GetInstance().InitCurData();
        MSGCenter.GetInstance().RunListener("Msg_StartGame",null);
    }

    public void OnChangeContrl(object data){
        // The new panel is made first sibling under UIRoot, so it sits behind the other UI there.
        // Its Power control is made touchable again, and the Msg_Ready that follows also runs
        // through OnReady.
        GameObject.Destroy(panel);
        if (PlayerPrefs.GetInt("contrl", 1) == 1){
            panel = (GameObject)GameObject.Instantiate (LoadingManager.GetInstance().GetObject ("prefab/ui/gamePanel"));
            panel.transform.SetParent (UIRoot, false);                 
            panel.transform.SetAsFirstSibling();
        }else{            
            panel = (GameObject)GameObject.Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/gamePanelright"));
            panel.transform.SetParent(UIRoot, false);                 
            panel.transform.SetAsFirstSibling();
        }

        panel.GetComponent<ViewGame>().Power.SetCanTouch();

        MSGCenter.GetInstance().RunListener("Msg_Ready",null);
    }

    void SetCJ(){
        // Destroys any backdrop already present, then loads the one named by config.sceneId.
        if(cj != null){
            GameObject.Destroy(cj);
            cj = null;
        }
        string cjObjName = "prefab/cj/scene_" + GameConfig.GetInstance().config.sceneId;
        cj = (GameObject)GameObject.Instantiate (LoadingManager.GetInstance ().GetObject (cjObjName));
        cj.transform.SetParent (transform, true);
    }

    void SetHero(){
        // An even equipped-hero value loads GG2, an odd one loads GG1: 4 gives GG2, 3 gives GG1.
        // -3 % 2 is -1 in C#, so negatives also fall to GG1.
        int id = 1;
        if ((UserData.GetInstance().GetEquipHero() %2) == 0){
            id = 2;
        }
        GameObject go = (GameObject)GameObject.Instantiate (LoadingManager.GetInstance ().GetObject ("prefab/hero/GG" + id));
        Hero = go.GetComponent<CombineHero>();
        // The camera gets the hero's Animator, and OnHeroCombined later gives it the hand
        // transform.
        LookCamera.Hero = go.GetComponent<Animator>();
    }

    void SetTable(){
        GameObject go = (GameObject)GameObject.Instantiate (LoadingManager.GetInstance ().GetObject ("prefab/boom/" + GameConfig.GetInstance().config.TargetType));
        table = go.transform;
        table.SetParent (transform, true);
        // The target sits on the ground at x = PreLen + TargetDistance.
        table.position = new Vector3(GameConfig.PreLen + GameConfig.GetInstance().config.TargetDistance , 0 , 0);
    }

    void Sethitable(){
        if(hitable != null){
            GameObject.Destroy(hitable.gameObject);
            hitable = null;
        }

        // Four types get a random suffix, since int Random.Range excludes its upper bound: Fruite
        // picks 1–5, Balloon, Bottle and Chips pick 1–3. Any other type loads the bare path.
        string path = "prefab/boom/" + GameConfig.GetInstance().config.HitableType;

        if(GameConfig.GetInstance().config.HitableType == "Fruite"){
            path += "_" + Random.Range(1,6);
        }else if(GameConfig.GetInstance().config.HitableType == "Balloon"){
            path += "_" + Random.Range(1,4);
        }else if (GameConfig.GetInstance().config.HitableType == "Bottle")
        {
            path += "_" + Random.Range(1, 4);
        }else if(GameConfig.GetInstance().config.HitableType == "Chips"){
            path += "_" + Random.Range(1, 4);
        }

        GameObject go = (GameObject)GameObject.Instantiate (LoadingManager.GetInstance ().GetObject (path));
        hitable = go.transform;
        hitable.SetParent (transform, true);
        // Placed at the same x that OnSight flies the camera toward, at config height
        // HitableHeight.
        hitable.position = new Vector3(GameConfig.PreLen + GameConfig.GetInstance().config.HitableDistance , GameConfig.GetInstance().config.HitableHeight , 0);
    }

    void SetArrow(){
        // ArrowShoot is not nulled here because it is reassigned just below.
        if(ArrowShoot != null){
            GameObject.Destroy(ArrowShoot.gameObject);
        }

        string path = "prefab/arrow/arrow_";
        // An equipped arrow value of 3 loads "prefab/arrow/arrow_3".
        path += UserData.GetInstance().GetEquipArrow().ToString();    

        {
            GameObject go = (GameObject)GameObject.Instantiate (LoadingManager.GetInstance ().GetObject (path));
            ArrowShoot = go.transform;
            // Each new arrow gets the shared drawers, and the camera switches to follow it.
            ArrowShoot.GetComponent<Arrow>().Drawer = Drawer;
            ArrowShoot.GetComponent<Arrow>().ballDrawer = ballDrawer;
            LookCamera.Target = ArrowShoot;
        }
    }

    void OnHeroCombined(object data){
        Drawer.JianTrans = Hero.GetHandArowTransform();
        LookCamera.HandArrow = Hero.GetHandArowTransform();
        // From here LateUpdate draws the curve from the hand transform.
        drawReady = true;
    }

    void OnDidShoot(object data){
        // Takes the screen-space offset from the hero's hand to the direction display, drops z and
        // scales it by 0.01 into world units around the hand. It then pushes 2.3 along the hand's
        // forward and flattens z to 0. For example, hand at (400,300) and display at (500,350)
        // gives an offset of (1,0.5).
        Vector3 heroPos = Hero.GetHandArowTransform().position;
        Vector3 posView = Camera.main.WorldToScreenPoint (heroPos);
        Vector3 posFlick = UIRoot.GetComponentInChildren<ViewGame>().DirDisplay.position;

        Vector3 posAdd = posFlick - posView;
        posAdd.z = 0;
        posAdd *= 0.01f;
        posFlick = posAdd + heroPos;
        posFlick = Drawer.JianTrans.forward * 2.3f + posFlick;
        ArrowShoot.transform.position = new Vector3(posFlick.x , posFlick.y , 0);
        Debug.Log(posFlick);
        // The arrow copies the hand's rotation before Shoot, so it leaves along the aimed
        // direction.
        ArrowShoot.transform.eulerAngles = Hero.GetHandArowTransform().eulerAngles;
        ArrowShoot.GetComponent<Arrow>().Shoot();
    }

    void OnLakaiBegin(object data){
        SetArrow();
    }

    void OnReady(object data){
        // After the round's first ready, the hit object is replaced only while GameConfig allows
        // another shot.
        if(GameConfig.GetInstance().CanShoot() && ! first){   
            Sethitable();
        }
        first = false;
    }
    

    public void BackToDagong (object data)
    {
    }

    void OnPopCoinNotEnough (object data)
    {
        // Built with worldPositionStays false, so the panel keeps its own layout under UIRoot.
        string path = "prefab/ui/buyCoinPanel";
        GameObject gObj = (GameObject)GameObject.Instantiate (LoadingManager.GetInstance ().GetObject (path));
        gObj.transform.SetParent (UIRoot,false);
    }

    void DestroyAllArrows(){
        // The null check skips entries whose objects are already destroyed, since Unity's ==
        // treats those as null; the list is then emptied.
        for(int i = 0 , count = arrows.Count ; i < count ; i ++){
            if(arrows[i] != null){
                GameObject.Destroy(arrows[i].gameObject);
            }
        }
        arrows.Clear();
    }

    void DestroyHero(){
        // The Hero reference is left set; OnRetry calls SetHero next, which replaces it.
        GameObject.Destroy(Hero.gameObject);
    }
}
