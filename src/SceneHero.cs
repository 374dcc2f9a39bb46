/*
 * Root of the hero scene: it records itself in ManagerScene.CurScene, requests the BGmenu track
 * through PLAY_BGM, and answers Msg_PopCoinNotEnough by opening the coin purchase panel under
 * UIRoot.
 */
using UnityEngine;

public class SceneHero : SceneBase
{
    private void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_PopCoinNotEnough", OnPopCoinNotEnough);
    }
    private void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_PopCoinNotEnough", OnPopCoinNotEnough);
    }
    private void Start()
    {
        ManagerScene.CurScene = transform;
        MicData data = new MicData("BGmenu", true);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("PLAY_BGM", data);

    }
    private void Update()
    {

    }
    void OnPopCoinNotEnough(object data)
    {
        string path = @"prefab/ui/buyCoinPanel";
        GameObject CoinNotEnough = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
        // worldPositionStays false keeps the panel's prefab RectTransform layout under UIRoot
        // rather than its world position.
        CoinNotEnough.transform.SetParent(UIRoot, false);
    }
}
