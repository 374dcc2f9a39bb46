/*
 * Opens the buy-coin panel on Msg_PopCoinNotEnough the same way the shop scene does. It also
 * spawns the start screen's hero model for the equipped hero and gives that model the hero's
 * number.
 */
using UnityEngine;

public class SceneStart : SceneBase {

	// Use this for initialization
	void Awake () {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_PopCoinNotEnough", OnPopCoinNotEnough);
	}

	void OnDestroy() {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_PopCoinNotEnough", OnPopCoinNotEnough);
	}

	void Start () {
		ManagerScene.CurScene = this.transform;
		//add hero
		int type = 1;
		// Even hero numbers use prefab 2 and odd ones use prefab 1, the same split as the shop
		// preview; hero 3 gives GGzhanshi1.
		if ((UserData.GetInstance().GetEquipHero() % 2) == 0) {
			type = 2;
		}
		GameObject hero = GameObject.Instantiate(LoadingManager.GetInstance().GetObject("prefab/hero/GGzhanshi" + type)) as GameObject;
		// true keeps the prefab's world position when it becomes a child of the scene.
		hero.transform.SetParent(this.transform, true);
		hero.GetComponent<CombineHero>().ShopIndex = UserData.GetInstance().GetEquipHero ();
	}

	// Update is called once per frame
	void Update () {

	}

	private void OnPopCoinNotEnough(object data) {
		string path = "prefab/ui/buyCoinPanel";
		GameObject pop = GameObject.Instantiate (LoadingManager.GetInstance ().GetObject (path)) as GameObject;
		pop.transform.SetParent (UIRoot,false);
	}
}
