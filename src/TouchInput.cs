/*
 * Static helpers that report the primary pointer state. Each checks the left mouse button first
 * and then the first touch. IsTouchMoved returns true whenever the mouse button is held, not only
 * while it moves. For touch, IsTouchMoved needs the Moved phase.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour {

	// Use this for initialization

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public static bool IsTouchDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            return true;
        }
        else
        {
            // Only touch index 0 is checked, so a second finger beginning while the first is down
            // is not reported.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public static bool IsTouchUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            return true;
        }
        else
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public static bool IsTouchMoved()
    {
        if (Input.GetMouseButton(0))
        {
            return true;
        }
        else
        {
            // A touch held still is in the Stationary phase, so it gives false here, unlike a held
            // mouse button.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
