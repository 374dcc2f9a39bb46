/*
 * Keeps exactly one shop toggle switched on, chosen by its index in the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopToggleGroup : MonoBehaviour
{
    public List<Toggle> toggles = new List<Toggle>();

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void RefreshToggle(int index)
    {
        for(int i = 0, j = toggles.Count; i < j; i++)
        {
            // index is 1-based: index 1 turns on toggles[0], and an index of 0 or beyond the count
            // leaves every toggle off.
            if(index - 1 == i)
            {
                toggles[i].isOn = true;
            }
            else
            {
                toggles[i].isOn = false;
            }
        }
    }
}
