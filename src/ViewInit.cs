/*
 * Fades a CanvasGroup in over one second, holds for one second, fades it out, then sends
 * "Msg_GoTo" with "start" through MSGCenter.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewInit : MonoBehaviour
{
    public CanvasGroup canvas;
    void Start()
    {
        StartCoroutine(DelayStart());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator DelayStart()
    {
        // WaitForCompletion makes each step wait for its tween to finish before the next one
        // starts.
        yield return canvas.DOFade(1,1f).SetEase(Ease.Linear).WaitForCompletion();
        yield return new WaitForSeconds(1f);
        yield return canvas.DOFade(0, 1f).SetEase(Ease.Linear).WaitForCompletion();
        // Sent only once the fade-out has completed.
        MSGCenter.GetInstance().RunListener("Msg_GoTo","start");
    }
}
