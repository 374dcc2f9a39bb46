using UnityEngine;
using DG.Tweening;

public class HandAct : MonoBehaviour
{

    RectTransform myTransform;

    public Vector2 pos1 = new Vector2(-387,90);

    public Vector2 pos2 = new Vector2(-424,127);
    // Use this for initialization
    void Start()
    {
        myTransform = GetComponent<RectTransform>();
        // Loops forever (-1): 0.3 s to pos1, then 0.3 s to pos2, a 0.6 s cycle.
        DOTween.Sequence().Append(myTransform.DOAnchorPos(pos1, 0.3f)).Append(myTransform.DOAnchorPos(pos2, 0.3f)).SetLoops(-1).SetAutoKill(true).Play();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
