/*
 * Simulates an arrow's flight frame by frame after Shoot, using the launch direction, speed and
 * gravity read from Drawer, and ends the flight on a target hit, on reaching the floor, or on
 * passing a distance limit. Shoot starts the flight: it resets the marker counters, sets the
 * initial vertical speed and start position, spawns a trail effect and places the first path
 * marker through ballDrawer. Update then moves the arrow, turns it along its next step, and drops
 * path markers as it flies. The landing, floor, target and out-of-range cases each broadcast
 * "Msg_CameReturn" and remove the trail after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Arrow : MonoBehaviour {


    
    private Transform myTransform;

   
    private Vector3 TempPos;

    public Transform ArrowHead;
    public Transform ArrowTail;

    public bool IsShooted { get; set; }
    public bool IsLanded { get; set; }
    public bool IsLeave { get; set; }


    /// <summary>
    /// Supplies StartVNormal, StartV and g, which Shoot and Update read each frame.
    /// </summary>
    public DrawGravityCurve Drawer { get; set; }
    public BallDrawer ballDrawer { get; set; }

    void Awake()
    {
    }

    private void OnDestroy()
    {
    }

    void Start () {
        myTransform = transform;
    }


	// Update is called once per frame
	void Update () {
        if (IsShooted && !IsLanded)
        {
            // Horizontal velocity stays constant: the launch unit vector without its y part, times
            // StartV. For example, StartVNormal (0, 0.6, 0.8) with StartV 10 gives 8 units per
            // second along z.
            Vector3 dir = new Vector3(Drawer.StartVNormal.x, 0,Drawer.StartVNormal.z);
            float deltaTime = Time.deltaTime;
            // Velocity is updated before position, so each step already includes this frame's
            // gravity.
            vv += this.Drawer.g * deltaTime;
            Vector3 step = deltaTime * dir * Drawer.StartV + new Vector3(0, vv, 0) * deltaTime;

            TempPos += step;
            this.myTransform.position = TempPos;
            
            // Predicts next frame's vertical speed so the arrow points along its upcoming step and
            // tips nose-down as it falls.
            float nextVv = vv + this.Drawer.g * deltaTime;
            Vector3 nextStep = deltaTime * dir * Drawer.StartV + new Vector3(0, nextVv, 0) * deltaTime;
            myTransform.forward = nextStep;

            counter += Time.deltaTime;
            // Every 0.04 seconds a marker goes 0.05 below the tail in the next ballDrawer slot.
            // Resetting to zero drops any overshoot, so spacing drifts with frame time.
            if (counter >= 0.04f)
            {
                counter = 0;
                this.ballDrawer.SetPos(index, ArrowTail.position - new Vector3(0,0.05f,0));
                index++;
            }
            
            if (!IsLanded && !IsLeave)
            {
                // Leaving range sets only IsLeave, not IsLanded, so the arrow keeps flying after
                // the miss is reported once; the landing checks below then report nothing more.
                if (ArrowTail.position.z >= -GameConfig.PreLen + GameConfig.GetInstance().config.HitableDistance + 4)
                {
                    IsLeave = true;
                    BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_CameReturn", null);
                    GameConfig.GetInstance().OneShootResult(0);
                    StartCoroutine(DelayDestroyEff());
                }
            }
            // Counts as landing once the head dips below -0.1, even without a Floor collision.
            if (ArrowHead.position.y <= -0.1f && !IsLanded && !IsLeave)
            {
                IsLanded = true;
                BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_CameReturn", null);
                GameConfig.GetInstance().OneShootResult(0);
                StartCoroutine(DelayDestroyEff());
            }
            
        }
        
    }

    /// <summary>
    /// Setting IsLanded stops Update's movement and makes OnCollisionEnter ignore later contacts.
    /// </summary>
    public void ShotOnFruite()
    {
        IsLanded = true;
    }

    public void Shoot()
    {
        ballDrawer.HideAll();
        counter = 0;
        index = 0;
        IsShooted = true;
        // Initial vertical speed is the launch y component times StartV, e.g. 0.6 × 10 = 6.
        vv = Drawer.StartVNormal.y * Drawer.StartV;
        TempPos = myTransform.position;

        int selctIndex = UserData.GetInstance().GetEquipArrow();
        // Caps the equipped index at 3 to pick the trail prefab path.
        selctIndex = selctIndex <= 3 ? selctIndex : 3;
        string path = "prefab/arrow/tuowei" + selctIndex.ToString();
        eff = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
        eff.transform.SetParent(this.transform, false);
        eff.transform.localEulerAngles = new Vector3(-90, 0, 0);
        eff.transform.localPosition = new Vector3(0, 0, 0);
        // The first marker sits 0.06 below the tail in slot 0; Update continues from slot 1.
        ballDrawer.SetPos(index, ArrowTail.position - new Vector3(0, 0.06f, 0));
        index++;
    }
    IEnumerator DelayDestroyEff()
    {
        yield return new WaitForSeconds(0.5f);
        // Several coroutines can run for one flight; the null check and reset keep later ones from
        // acting on a removed trail.
        if(eff != null)
        {
            Destroy(eff);
            eff = null;
        }
    }

    GameObject eff;

    float vv = 0;
    float counter = 0;
    int index = 0;
    [HideInInspector]
    public Collision collisionInfo;
    public void OnCollisionEnter(Collision collision)
    {
        // Contacts before Shoot or after landing are ignored.
        if (!IsShooted || IsLanded)
            return;

        collisionInfo = collision;
        Collider collider = collision.collider;
        if(collider.tag.CompareTo("Target")==0)
        {
            // The Hitable is looked up on the collider's parent unless that parent is named
            // "root", in which case on the collider itself. This branch does not set IsLanded.
            if (collider.transform.parent.name != "root")
            {
                collider.transform.parent.GetComponent<Hitable>().BeHit(this);
            }
            else
            {
                if(collider.transform.GetComponent<Hitable>() != null)
                    collider.transform.GetComponent<Hitable>().BeHit(this);
            }
            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_CameReturn", null);
            StartCoroutine(DelayDestroyEff());
        }
        else if (collider.tag.CompareTo("Floor") == 0 && !IsLanded && !IsLeave)
        {
            IsLanded = true;
            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_CameReturn", null);
            GameConfig.GetInstance().OneShootResult(0);
            StartCoroutine(DelayDestroyEff());
        }
    }

    /// <summary>
    /// Maps distance to a score by thresholds, smallest distance scoring highest: 0.08 fails 0.07
    /// but passes 0.1176, giving 9; anything over 0.6005 gives 0.
    /// </summary>
    int GetGrade(float dis)
    {
        if (dis <= 0.043f)
            return 11;
        else if (dis <= 0.07f)
            return 10;
        else if (dis <= 0.1176f)
            return 9;
          else if (dis <= 0.1715f)
            return 8;
           else if (dis <= 0.235f)
            return 7;
           else if (dis <= 0.2951f)
            return 6;
           else if (dis <= 0.3614f)
            return 5;
       
           else if (dis <= 0.4171f)
            return 4;
       
           else if (dis <= 0.4797f)
            return 3;
        
           else if (dis <= 0.5403f)
            return 2;
        
           else if (dis <= 0.6005f)
            return 1;
        
           else 
            return 0;
        
    }

    public Vector3 GetHitPos()
    {
        var head = ArrowHead.position;
        var tail = ArrowTail.position;
        Vector3 dir = (head - tail).normalized;
        // Steps from the tail toward the head by the absolute local y offset to give the hit
        // point.
        var center = tail + Mathf.Abs(this.transform.localPosition.y) * dir;
        return center;
    }

    public float GetArrowLentgh()
    {
        return Vector3.Distance(ArrowHead.position, ArrowTail.position);
    }

    IEnumerator DelayPostHitPos(Transform t)
    {
        
        // Waits until the end of the frame, then sends the hit point in t's local space with
        // "Msg_SendHitPos".
        yield return new WaitForEndOfFrame();
        Vector3 hitPos = t.InverseTransformPoint(this.GetHitPos());
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_SendHitPos", hitPos);
    }
}
