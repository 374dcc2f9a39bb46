/*
 * Spins the object around its local Y axis at RotateSpeed degrees per second and keeps its local Z
 * rotation at zero. EnableAround switches the spinning on or off.
 */
using UnityEngine;

public class Aroud : MonoBehaviour {
	private Transform myTransform;

	private bool around = true;

	public float RotateSpeed = 5.0f;
	// Use this for initialization

	void Start () {
		myTransform = transform;
	}

    void LateUpdate()
    {
        if (around) { 
            myTransform.localEulerAngles = new Vector3(myTransform.localEulerAngles.x, myTransform.localEulerAngles.y + RotateSpeed * Time.deltaTime, 0);
        }
    }

	public void EnableAround(bool b)
	{
		around = b;
	}

}
