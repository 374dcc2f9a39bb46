/*
 * Runs the home screen. Start registers with the layer order manager, tells the SDK the scene was
 * entered, shows the banner and fades the canvas in over one second. It opens the daily panel by
 * itself only when no previous view is recorded and today is not yet signed. The buttons broadcast
 * Msg_GoTo to navigate, open the settings or daily panel beside this view, or switch sound and
 * music through SoundManager. Back exits through the SDK.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ViewStart : MonoBehaviour,LayerOderInterface {

	private GameObject dailyPanel;

	public Button daily;
	public CanvasGroup canvas;

	void Start() {
		LayerOderManager.GetInstance().Push(this);

		SDKManager.EnterScene ("HomeLayer");

		SDKManager.ShowBanner ();

		if (LoadingManager.lastView == string.Empty) {
			if(UserData.GetInstance().IsSignToday() == false) {
				OnClickDaily();
			}
		}

		SDKManager.HideNative ();

		canvas.DOFade (1f, 1f).SetEase (Ease.Linear);
	}
	
	void OnDestroy() {
		SDKManager.ExitScene ("HomeLayer");

		LayerOderManager.GetInstance().Remove(this);
	}
	
	void Update() {

	}

	public void OnClickStart() {
		// Nothing in this view turns daily back on after this.
		daily.interactable = false;
		BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "hero");
	}

	public void OnClickSetting() {
		daily.interactable = false;

		GameObject panel = GameObject.Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/settingPanel")) as GameObject;
		panel.transform.SetParent(this.transform.parent, false);
	}

	public void OnClickShop() {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "shop");
	}

	public void OnSoundClick() {
		if (SoundManager.GetInstance().isEffectOpen()) {
			SoundManager.GetInstance().CloseEffect();
		} else {
			SoundManager.GetInstance().OpenEffect();
		}
	}

	public void OnMusicClick() {
		if (SoundManager.GetInstance().isBGMOpen()) {
			SoundManager.GetInstance().CloseBGM();
		} else {
			SoundManager.GetInstance().OpenBGM();
			// Turning music back on also starts playback explicitly; turning it off only calls
			// CloseBGM.
			SoundManager.GetInstance().PlayBGM(true);
		}
	}	

	public void OnBack() {
		SDKManager.Exit ();
	}

	public void OnClickDaily() {
		dailyPanel = GameObject.Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/dailyPanel")) as GameObject;
		dailyPanel.transform.SetParent(this.transform.parent, false);
		// Sibling index 2 puts the daily panel at a fixed place among the parent's children
		// instead of last.
		dailyPanel.transform.SetSiblingIndex (2);
	}

	public void OnClickCoin() {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_PopCoinNotEnough", null);
	}
}
