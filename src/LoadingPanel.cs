/*
 * Fades the loading screen in over 0.5 s, then starts LoadingManager's load. When HideLoading is
 * called it fades out again, after which the banner ad is shown. Start picks the native-ad layout
 * when SDKManager allows it and the plain layout otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LoadingPanel : MonoBehaviour
{
    public GameObject NativeUI;
    public GameObject NormalUI;
    public CanvasGroup canvas;
    string sceneName;
    // Use this for initialization
    void Awake()
    {
        sceneName = LoadingManager.curView;
    }
    void Start()
    {
        if (SDKManager.IsNativeAble())
        {
            NativeUI.SetActive(true);
            NormalUI.SetActive(false);
            SDKManager.ShowLoadingAD();
        }
        else
        {
            NativeUI.SetActive(false);
            NormalUI.SetActive(true);
        }
        StartCoroutine(Show());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator Show()
    {
        yield return canvas.DOFade(1f, 0.5f).SetEase(Ease.Linear).WaitForCompletion();
        // The load starts only after the fade has finished and one more frame has ended.
        yield return new WaitForEndOfFrame();
        LoadingManager.GetInstance().StartLoad();
    }

    IEnumerator Hide()
    {
        yield return canvas.DOFade(0f, 0.5f).SetEase(Ease.Linear).WaitForCompletion();
        SDKManager.ShowBanner();
    }

    public void HideLoading()
    {
        StartCoroutine(Hide());
    }
}
