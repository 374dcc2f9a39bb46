/*
 * Map scene root. It becomes ManagerScene.CurScene and starts the menu music. While it exists, it
 * answers Msg_PopCoinNotEnough by opening the buy-coin panel under its UIRoot.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneMap : SceneBase
{
    public SceneMap()
    {

    }

    void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_PopCoinNotEnough", OnPopCoinNotEnough);
    }
    void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_PopCoinNotEnough", OnPopCoinNotEnough);
    }
    void Start()
    {
        ManagerScene.CurScene = this.transform;
     
        MicData data = new MicData("BGmenu", true);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("PLAY_BGM", data);
    }

    void Update()
    {

    }

    //金币不够时候的弹框回调
    void OnPopCoinNotEnough(object data)
    {
        string path = "prefab/ui/buyCoinPanel";
        GameObject panel = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
        // Any sender of the message, such as the shop panels or the map's coin button, gets the
        // pop-up through this handler.
        panel.transform.SetParent(UIRoot, false);
    }


}
