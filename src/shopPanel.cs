/*
 * Switches the shop between its bow, arrow and hero tabs when Msg_ShopChangeTab arrives. On back,
 * the panel destroys itself and broadcasts Msg_GoTo for the view stored in
 * LoadingManager.lastView, sending map in place of game. Start opens on the bow tab, registers
 * with the layer order manager and hides the banner.
 */
using UnityEngine;
using DG.Tweening;

public class shopPanel : MonoBehaviour,LayerOderInterface {

	public GameObject BowPanel;
	public GameObject ArrowPanel;
	public GameObject HeroPanel;

	public void Awake() {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_ShopChangeTab", OnTabChange);
	}

	public void OnDestroy() {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_ShopChangeTab", OnTabChange);

		LayerOderManager.GetInstance().Remove (this);
	}

	// Use this for initialization
	void Start () {
		BowPanel.SetActive (true);
		// HeroPanel keeps whatever active state the prefab gives it until a tab message sets it.
		ArrowPanel.SetActive (false);

		LayerOderManager.GetInstance().Push(this);

		SDKManager.HideBanner ();
	}	

	public void OnBack() {
		OnClickBack ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTabChange(object data) {
		// data must be a string or the cast throws; an unknown name changes no tab.
		string type = (string)data;
		if (type == "bow") {
			BowPanel.SetActive (true);
			ArrowPanel.SetActive (false);
			HeroPanel.SetActive (false);
		} else if (type == "arrow") {
			BowPanel.SetActive (false);
			ArrowPanel.SetActive (true);
			HeroPanel.SetActive (false);
		} else if (type == "hero") {
			BowPanel.SetActive (false);
			ArrowPanel.SetActive (false);
			HeroPanel.SetActive (true);
		}
	}

	public void OnClickBack() {
		// Destroy takes effect at the end of the frame, so the navigation code below still runs.
		Destroy (this.gameObject);

		string target = LoadingManager.lastView;
		if (target == "game") {
			target = "map";
		}
		BaseAllSceneSingleton<MSGCenter>.GetInstance ().RunListener ("Msg_GoTo", target);
	}

	public void OnClickCoin() {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_PopCoinNotEnough", null);
	}
}
