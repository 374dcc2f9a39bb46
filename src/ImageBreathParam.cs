/*
 * Pulses the attached Image by raising and lowering its alpha between about 0.3 and 1, frame by
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageBreathParam : MonoBehaviour {

    Transform myTransform;

    Image self;

    public float speed = 0.071f;

    float counter = 0;

    float direction = 1;

    // Use this for initialization
    void Start() {
        myTransform = transform;
        self = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update() {
        float step = speed * Time.deltaTime;

        if (direction == 1) {
            if (self.color.a >= 1)
                direction = -1;
        } else { 
            if (self.color.a <= 0.3f)
                direction = 1;
        }

        // Alpha moves by speed per second, so with 0.071 one swing from 0.3 to 1 takes about ten
        // seconds. It can pass a bound by one step before the direction flips.
        self.color = new Color(self.color.r, self.color.g, self.color.b, self.color.a+step*direction);

    }
}
