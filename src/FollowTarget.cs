/*
 * Drives the camera in two modes. Mode 1, set in Start, eases the camera toward Target plus offset
 * while following is on. In any other mode the camera either turns to face LookTarget or, once
 * following, eases toward LookTarget plus offset. In Mode 2, Update also runs a slow-motion effect
 * on Time.timeScale that ends by switching from looking to following. StartFollow and StopFollow
 * toggle following from outside, and StartFollow also sets the time scale to 0.6.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {

    private Transform myTransform;
    public Transform Target { get; set; }
    public Transform LookTarget { get; set; }
    private Vector3 originPos;
    public Vector3 offset;

    public Vector3 min;
    public Vector3 max;

    public float smoothing = 5f;
    private bool follow;
    private bool look;
    public int Mode { get; set; }

    /// <summary>
    /// Starts at -1 so the slow-motion ramp first slows time down. It becomes +1 once the 0.005
    /// floor is reached.
    /// </summary>
    private float timeScaleDirection = -1;

    public void Awake()
    {

    }

    public void OnDestroy()
    {
       
    }	
	// Use this for initialization
	void Start () {
        Mode = 1;
		myTransform = transform;
        originPos = myTransform.position;

	}


    void OnEnable()
    { 
    
    }

    void Update()
    {
        //以下是镜头慢动作
        if (Mode == 2 && look && Time.timeScale < 1f)
        {
            // Time.deltaTime is itself scaled by timeScale, so the change of 3 per scaled second
            // gets slower as time slows.
            Time.timeScale += timeScaleDirection * Time.deltaTime *3.0f;
            //time放慢到0.005f后开始拉升
            if (Time.timeScale <= 0.005f) {
                Time.timeScale = 0.005f;
                timeScaleDirection = 1.0f;
            }
            //time拉伸到0.9时 镜头开始调整开始视角
            if (Time.timeScale >= 0.9f)
            {
                Time.timeScale = 0.9f;
                GetComponent<Camera>().fieldOfView = 60;
                follow = true;
                look = false;
                // The Y offset keeps 20% of the camera's current height above LookTarget. Example:
                // a camera 2 units above the target gets a Y offset of 0.4.
                offset = new Vector3(0.18f, (myTransform.position.y-this.LookTarget.position.y) * 0.2f, -0.34f);
            }
        }
    }
	
	// Update is called once per frame
	void LateUpdate () {

        if (Mode == 1)
        {
            if (follow)
            {
                if (Target)
                { 
                    Vector3 target = Target.position + offset;
                    // Clamps the goal to a height of 0.5 to 4 and to within 2.9 of zero on X,
                    // wherever the target is.
                    target.y = Mathf.Clamp(target.y, 0.5f, 4f);
                    target.x = Mathf.Clamp(target.x, -2.9f, 2.9f);
                    // Each frame the lerp covers about smoothing * deltaTime of the remaining gap.
                    // Example: 5 * 0.02 closes 10% of the gap per frame at 50 fps.
                    myTransform.position = Vector3.Lerp(myTransform.position, target, smoothing * Time.deltaTime);
                }
            }
        }
        else {
            //镜头将要看向的目标
            if (look && LookTarget != null)
            {
                // Adding 0.6 along Z aims slightly beyond the target on Z before the direction is
                // normalised.
                Vector3 dir = (LookTarget.position - myTransform.position ) + new Vector3(0,0,0.6f) ;
                dir.Normalize();
                myTransform.forward = dir;
            }
            else if (follow)
            {
                if (LookTarget)
                {
                    Vector3 target = LookTarget.position + offset;
                    target.y = Mathf.Clamp(target.y, 0.5f, 4f);
                    target.x = Mathf.Clamp(target.x, -2.9f, 2.9f);
                    myTransform.position = Vector3.Lerp(myTransform.position, target, smoothing * Time.deltaTime);
                }
            }
        }
	}


    public void StopFollow()
    {
        follow = false;
    }

    public void StartFollow()
    { 
        follow = true;
        Time.timeScale = 0.6f;
    }
}
