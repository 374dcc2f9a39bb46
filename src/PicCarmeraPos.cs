using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component has no effect on its object.
/// </summary>
public class PicCarmeraPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
