/*
 * While this shop scene object exists, it listens for Msg_PopCoinNotEnough and answers by opening
 * the buy-coin panel under UIRoot. Start records this transform as the current scene.
 */
using UnityEngine;

public class SceneShop : SceneBase {

	// Use this for initialization
	void Awake () {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_PopCoinNotEnough", OnPopCoinNotEnough);
	}

	void OnDestroy() {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_PopCoinNotEnough", OnPopCoinNotEnough);
	}

	void Start () {
		ManagerScene.CurScene = this.transform;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnPopCoinNotEnough(object data) {
		string path = "prefab/ui/buyCoinPanel";
		GameObject pop = GameObject.Instantiate (LoadingManager.GetInstance ().GetObject (path)) as GameObject;
		// false keeps the prefab's local layout under UIRoot instead of keeping its world
		// position.
		pop.transform.SetParent (UIRoot,false);
	}
}
