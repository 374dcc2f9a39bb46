/*
 * Waits for Msg_LoadDone, frees the previous view's resources and loads the scene named by
 * LoadingManager.curView in Single mode. Activation is held back until loading reaches 0.9. Then
 * the native ad is hidden, the loading panel fades out and the scene is switched in after 0.5 s.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SceneLoading : MonoBehaviour
{
    public LoadingPanel panel;
    void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_LoadDone", OnSceneLoadComplete);
    }

    void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_LoadDone", OnSceneLoadComplete);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnSceneLoadComplete(object data)
    {
        LoadingManager.GetInstance().UnLoadLastViewRes();
        StartCoroutine(LoadScene());
    }
    IEnumerator LoadScene()
    {
        string curView = LoadingManager.curView;
        AsyncOperation op = SceneManager.LoadSceneAsync(curView, LoadSceneMode.Single);
        // With activation off, Unity holds progress at 0.9, which is why the loop checks for that
        // value.
        op.allowSceneActivation = false;
        while (!op.isDone)
        {
            if (op.progress >= 0.9f)
            {
                SDKManager.HideNative();
               panel.HideLoading();
                yield return new WaitForSeconds(0.5f);
                op.allowSceneActivation = true;
            }
            else
            {
                yield return null;
            }
        }


    }
}
