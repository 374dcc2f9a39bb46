using UnityEngine;

public class TextFollow : MonoBehaviour
{
    public Transform target;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Copies the target's world pose every frame; target must be assigned or this throws.
        transform.position = target.position;
        transform.rotation = target.rotation;
    }
}
