/*
 * Holds the frame and hitable type enums; Hitable reads HitableType to choose which Rigidbody
 * reacts and whether it becomes dynamic.
 */
using UnityEngine;

public class Target : MonoBehaviour {

    public enum FrameType
    {
        Table = 0,

        Barrel = 1,

        Air = 2,
    }

    /// <summary>
    /// Grass, MoFang and Baoling get special handling in Hitable.
    /// </summary>
    public enum HitableType
    {
        Fruite = 0,

        Chips = 1,

        Doll = 2,

        Bottle = 3,

        Balloon = 4,

        Football = 5,

        Basketball = 6,

        Baoling = 7,

        Grass =8,

        HuaPing_1 = 9,

        HuaPing_2 = 10,

        MoFang = 11,

        ShuiHu = 12,

        Candy =13
    }

    public FrameType TableType = FrameType.Table;
		
	// Use this for initialization
	void Awake () {
		
	}

    private void OnDestroy()
    {
       

    }

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
