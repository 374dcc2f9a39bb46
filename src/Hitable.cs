/*
 * Makes a shot object react to its first hit. BeHit picks a reaction from dieType, then raises
 * PLAY_EFFECT with micStr and reports score to GameConfig. Every reaction except AnimDie reads the
 * arrow's tail-to-head direction. StayDie pins the arrow into the object and pushes it; the others
 * push pieces or play particles and destroy the object after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hitable : MonoBehaviour {

    public Target.HitableType selfType;

    public DieType dieType;

    public List<Rigidbody> childs = new List<Rigidbody>();

    //击中后播放的音效
    public string micStr;

    /// <summary>
    /// Guards BeHit so that later hits are ignored.
    /// </summary>
    private bool isDie = false;

    public int score;

    public enum DieType
    {
        StayDie = 0,

        MoveDie = 1,
        
        BrokenDie = 2,

        AnimDie = 3
    }

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    public void BeHit(object data)
    {
        if (isDie)
            return;
        isDie = true;

       // data must be an Arrow for every die type except AnimDie, which ignores it.
       if (dieType == DieType.AnimDie)
            AnimDie();
        else if (dieType == DieType.BrokenDie)
            ResumeG((Arrow)data);
        else if (dieType == DieType.MoveDie)
            MoveDie((Arrow)data);
        else if (dieType == DieType.StayDie)
            StayDie((Arrow)data);

        MicData md = new MicData(this.micStr, false);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("PLAY_EFFECT", md);

        GameConfig.GetInstance().OneShootResult(this.score);

    }

    IEnumerator DelayDie(float t)
    {
        yield return new WaitForSeconds(t);
        Destroy(this.gameObject);
    }

    private void StayDie(Arrow a)
    {
        a.ShotOnFruite();
        var normal = (a.ArrowHead.position - a.ArrowTail.position).normalized;
        // Passing true keeps the arrow's world pose while parenting it, so it moves with the
        // object.
        a.transform.SetParent(transform,true);
        if (childs.Count > 0)
        {
            // Grass keeps its kinematic setting, so the impulse moves it only if its body is
            // already non-kinematic.
            if (selfType != Target.HitableType.Grass)
            {
                GetComponentInChildren<Rigidbody>().isKinematic = false;
            }
            GetComponentInChildren<Rigidbody>().AddForce(normal * 2,ForceMode.Impulse);
        }
        else
        {
            if (selfType != Target.HitableType.Grass)
            {
                GetComponent<Rigidbody>().isKinematic = false;
            }
            GetComponent<Rigidbody>().AddForce(normal * 2,ForceMode.Impulse);
        }
        
    }

    public void ResumeG(Arrow a)
    {
        int length = childs.Count;
        Vector3 normal = (a.ArrowHead.position - a.ArrowTail.position).normalized;
        for (int i = 0; i < length; i++)
        {
            childs[i].isKinematic = false;
            // Integer Random.Range excludes the max, so each piece gets a velocity change of 1, 2
            // or 3 along the arrow direction.
            childs[i].AddForce(normal * Random.Range(1, 4), ForceMode.VelocityChange);           
        }

        StartCoroutine(DelayDie(1.5f));
    }

    public void AnimDie()
    {
        GetComponent<MeshRenderer>().enabled = false;
        // Particles are found only under the first child, so the prefab needs at least one child.
        ParticleSystem[] ps = transform.GetChild(0).GetComponentsInChildren<ParticleSystem>();

        foreach (var item in ps)
        {
            item.Emit(1);
        }

        StartCoroutine(DelayDie(1.0f));
    }

    public void MoveDie(Arrow a)
    {
        // For these two types the body sits on a child, so the first child Rigidbody is pushed
        // instead of the object's own.
        if (selfType == Target.HitableType.MoFang || selfType == Target.HitableType.Baoling)
        {
            GetComponentInChildren<Rigidbody>().isKinematic = false;
            var normal = (a.ArrowHead.position - a.ArrowTail.position).normalized;
            // Pushes at the first contact point of the arrow's collision, so the object can spin
            // about the hit point.
            GetComponentInChildren<Rigidbody>().AddForceAtPosition(normal * 9, a.collisionInfo.contacts[0].point, ForceMode.VelocityChange);
            StartCoroutine(DelayDie(1.5f));
        }
        else
        {
            this.GetComponent<Rigidbody>().isKinematic = false;
            var normal = (a.ArrowHead.position - a.ArrowTail.position).normalized;
            this.GetComponent<Rigidbody>().AddForceAtPosition(normal * 9, a.collisionInfo.contacts[0].point, ForceMode.VelocityChange);
            StartCoroutine(DelayDie(1.5f));
        }
        
    }
}
