/*
 * Keeps a mission button in one of three states: no mission held, a mission running with a
 * countdown and progress fill, or a finished mission ready to collect. InitUI reads the state from
 * UserData and GameData. Update refreshes the countdown about once per second and calls InitUI
 * when it runs out; the two mission messages also call InitUI. A click opens a mission panel under
 * the button's grandparent, in mode 1 for a newly drawn mission or mode 2 for the held one.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour {

	public GameObject CangetMission;
	public GameObject CangetReward;
	public GameObject Doing;

	public Text time;
	public GameObject progressObj;
	public Image progressImage;
	public Button self;

	/// <summary>
	/// When complete is true, Update stops recounting, so the COMPLETE text is not overwritten.
	/// </summary>
	private bool complete = false;

	private int missionType;
	private int timeOffset;
	private System.DateTime lastTime;
	/// <summary>
	/// counter adds up unscaled seconds, so the countdown keeps refreshing even when Time.timeScale
	/// is 0.
	/// </summary>
	private float counter;
	// Use this for initialization
	void Awake () {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_GetMission", OnGetMission);
		BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_CompleteMission", OnComplete);
	}

	void OnDestroy() {
		BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_GetMission", OnGetMission);
		BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_CompleteMission", OnComplete);
	}

	void Start () {
		InitUI ();
	}
	
	// Update is called once per frame
	void Update () {
		counter += Time.unscaledDeltaTime;
		if (counter >= 1f) {
			// counter is reset to 0, not reduced by 1, so any time past 1 s is dropped.
			counter = 0;
			if (missionType != 0) {
				if (complete == false) {
					// Remaining seconds are the mission duration minus the seconds since lastTime;
					// for example 600 − 450 leaves 150.
					timeOffset = GameData.GetInstance ().MissionData [UserData.GetInstance ().GetLastMissionType ()].time - UserData.GetTimeOffset (System.DateTime.Now, lastTime);
					if (timeOffset <= 0) {
						//complete
						InitUI ();
					} else {
						time.text = UtilFunction.ConvertToTimeStr (timeOffset);
						// The fill is elapsed time over total time; 450 of 600 s gives 0.75.
						progressImage.fillAmount = (float)(UserData.GetTimeOffset (System.DateTime.Now, lastTime)) / (float)GameData.GetInstance ().MissionData [missionType].time;
				}
				}
			}
		}
	}

	public void InitUI() {
		//change btn
		missionType = UserData.GetInstance ().GetLastMissionType ();
		lastTime = UserData.GetInstance ().GetLastMissionTime ();
		// missionType 0 means no mission is held.
		if (missionType == 0) {
			//get mission
			CangetMission.SetActive(true);
			CangetReward.SetActive(false);
			Doing.SetActive(false);
			complete = false;
			this.self.interactable = true;
			time.gameObject.SetActive (false);
			this.progressObj.SetActive(true);
			this.progressImage.fillAmount = 1;
		} else {
			if (UserData.GetInstance ().IsLastMissionComplete ()) {
				//reward
				CangetMission.SetActive(false);
				CangetReward.SetActive(true);
				Doing.SetActive(false);
				time.text = "COMPLETE";
				complete = true;
				this.self.interactable = true;
				time.gameObject.SetActive (true);
				this.progressObj.SetActive(true);
				this.progressImage.fillAmount = 1;
			} else {
				//doing
				CangetMission.SetActive(false);
				CangetReward.SetActive(false);
				Doing.SetActive(true);
				this.progressObj.SetActive(true);

				timeOffset = GameData.GetInstance ().MissionData [missionType].time - UserData.GetTimeOffset (System.DateTime.Now, lastTime);
				time.text = UtilFunction.ConvertToTimeStr (timeOffset);
				complete = false;
				this.self.interactable = false;
				time.gameObject.SetActive (true);
				this.progressImage.fillAmount = (float)(UserData.GetTimeOffset (System.DateTime.Now, lastTime)) / (float)GameData.GetInstance().MissionData[missionType].time;
			}
		}
	}

	//get or complete
	public void OnClickMission() {
		// Both branches build the same panel and differ only in mode and curIndex: mode 1 takes a
		// mission from RandMission, mode 2 takes the held missionType.
		if (missionType == 0) {
			//random and enter
			int index = UserData.GetInstance().RandMission();
			int mode = 1;
			GameObject panel = GameObject.Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/missionPanel")) as GameObject;
			panel.transform.SetParent(this.transform.parent.parent, false);
			panel.GetComponent<MissionPanel>().mode = mode;
			panel.GetComponent<MissionPanel>().curIndex = index;
		} else {
			//enter complete
			int index = missionType;
			int mode = 2;
			GameObject panel = GameObject.Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/missionPanel")) as GameObject;
			panel.transform.SetParent(this.transform.parent.parent, false);
			panel.GetComponent<MissionPanel>().mode = mode;
			panel.GetComponent<MissionPanel>().curIndex = index;
		}
	}

	//start time -> setactive ->change button
	public void OnComplete(object data) {
		InitUI ();
	}

	public void OnGetMission(object data) {
		InitUI ();
	}
}
