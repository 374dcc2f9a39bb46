using UnityEngine;

public class DontDestroyOnload : MonoBehaviour {



	// Use this for initialization

    void Start()
    {
        // Marks the whole object to survive scene loads, from Start onward.
        DontDestroyOnLoad(gameObject);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
