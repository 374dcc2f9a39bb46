using UnityEngine;
using UnityEngine.UI;

public class Wind : MonoBehaviour {

	public Text num;
	/// <summary>
	/// Holds five wind indicator objects; FreshWind leaves them unchanged.
	/// </summary>
	public GameObject[] winds = new GameObject[5];

	// Use this for initialization
	void Start () {
		FreshWind ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnEnable() {
	}

	public void FreshWind () {
	}
}
