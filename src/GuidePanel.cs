/*
 * Tutorial overlay that shows either the bow sight hint or the wind hint, chosen by mode, and
 * destroys itself shortly after a Msg_RemoveGuide message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuidePanel : MonoBehaviour , LayerOderInterface
{

    public GameObject bowsight;
    public GameObject wind;
    /// <summary>
    /// Read once in Start, so it must be set right after instantiation, before the first frame; 1
    /// selects the bow sight and any other value selects the wind hint.
    /// </summary>
    public int mode { get; set; }
    public void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_RemoveGuide", OnRemoveGuide);
    }

    public void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_RemoveGuide", OnRemoveGuide);
        LayerOderManager.GetInstance().Remove(this);
    }

    public void OnBack()
    {
       
    }

    // Use this for initialization
    void Start()
    {
        if (mode == 1)
        {
            bowsight.SetActive(true);
            wind.SetActive(false);
        }
        else
        {
            bowsight.SetActive(false);
            wind.SetActive(true);
        }

        LayerOderManager.GetInstance().Push(this);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnRemoveGuide(object data)
    {
        // Destruction is delayed by 0.1 s.
        StartCoroutine(DelayDestroy());
    }

    public IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(this.gameObject);
    }
}
