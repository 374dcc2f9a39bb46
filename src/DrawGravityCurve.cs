/*
 * Caches an arrow's launch state for a ballistic curve. Message handlers turn drawing on when the
 * bow is drawn and off at the shot. DrawCurve, which nothing in this class calls, refreshes the
 * start position, speed and direction only when the arrow's pose or the configured strength has
 * changed. CalPoints steps a projectile under gravity g from those cached values. GetVelocity
 * gives a launch speed scaled by the equipped bow's power.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawGravityCurve : MonoBehaviour {

    public Transform Camera;
    public Transform PicCamera;

    public Transform JianTrans { get;set; }
    public Vector3 StartPos { get; set; }
    public Vector3 StartVNormal { get; set; }

    public float StartV { get; set; }

    private Quaternion JianOldRotation;
    private Vector3 JianOldPos;
    private float oldstrengh;
    public float g = -2;
    private float vv;

    public bool StartDraw;

    public LineRenderer line;
    public Vector3 windVelocity { get; set; }


    private float vOrigin = 5.0f;


    /// <summary>
    /// Each registration here is matched by a Remove in OnDestroy that uses the same message name
    /// and the same method.
    /// </summary>
    private void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_DidShoot", OnDidShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_DidLaikai", OnDidLakai);
    }
    private void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_DidShoot", OnDidShoot);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_DidLaikai", OnDidLakai);


    }
    // Use this for initialization
    void Start () {

        JianOldRotation = Quaternion.identity;
        JianOldPos = Vector3.zero;

        oldstrengh = GameConfig.GetInstance().strenth;

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DrawCurve()
    {

        if (StartDraw && GameConfig.GetInstance().ShouldDraw)
        {
            // Comparing against the cached rotation, position and strength means the launch values
            // are recomputed only when one of them changes. Start seeds the cache with the
            // identity rotation, the zero position and the current strength.
            if (JianOldRotation != JianTrans.rotation || JianOldPos != JianTrans.position || oldstrengh != GameConfig.GetInstance().strenth)
            {
                JianOldRotation = JianTrans.rotation;
                JianOldPos = JianTrans.position;
                oldstrengh = GameConfig.GetInstance().strenth;
                StartPos = JianTrans.position;
                // Example: a strength of 3 gives (5 + 3) * 1.25 = 10.
                StartV = (vOrigin + GameConfig.GetInstance().strenth) * 1.25f;
                CalStartVNormal();


            }
        }
    }

    public float GetVelocity()
    {
        // Example: a strength of 3 and a bow Power of 0.5 give (5 + 3) * 1.5 = 12. The equipped
        // bow index must be a valid index into bowData.
        return (vOrigin + GameConfig.GetInstance().strenth) * (1 + (float)GameData.GetInstance().bowData[UserData.GetInstance().GetEquipBow()].Power);
    }

    void CalStartVNormal() {
        // Rotates the +X axis about Z by the negative of the arrow's X Euler angle, so the
        // direction stays in the XY plane. An arrow pitched 10 degrees up (X Euler 350) gets a +10
        // degree rotation, which points the direction upward.
        StartVNormal = Quaternion.AngleAxis( -JianTrans.eulerAngles.x, new Vector3(0, 0, 1)) * new Vector3(1, 0, 0);
    }

    void CalPoints()
    {
        // offset is 1 at zero strength and 0 at the limit, so weak shots use steps up to four
        // times larger. Example: a strength of half the limit gives offset 0.5 and stepScale 2.5.
        float offset = 1 - GameConfig.GetInstance().strenth / GameConfig.StrenthLimite;

        float stepScale = 1 + 3 * offset;


        vv = StartVNormal.y * StartV;

        Vector3 cur = StartPos;

        Vector3 newV = new Vector3(StartVNormal.x, 0, StartVNormal.z);

        float step = Time.deltaTime * stepScale;
        // Explicit Euler stepping: vertical speed gains g * step before each move, while the
        // horizontal part stays StartV times the direction's X and Z components.
        for (int i = 0; i < 200; i++)
        {
            vv += g * step;

            Vector3 displacement = step * newV * StartV + new Vector3(0, vv, 0) * step;

            cur += displacement;

        }
    }

    public void OnDidShoot(object data)
    {
        StartDraw = false;
    }


    public void OnDidLakai(object data)
    {

        
        // Re-arms drawing both locally and through the shared config flag, because DrawCurve
        // checks both.
        StartDraw = true;
        GameConfig.GetInstance().ShouldDraw = true;

        
    }

    public void OnBackToDagong(object data)
    {

    }
}
