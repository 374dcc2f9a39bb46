using UnityEngine;

/// <summary>
/// Shop tab toggle that sends its name when switched on.
/// </summary>
public class ChildPanel : MonoBehaviour
{
	public string name;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnValueChange(bool b)
	{
		// Switching off is ignored, so each tab change sends exactly one message.
		if (b == true)
		{
			BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_ShopChangeTab",name);
		}
	}
}
