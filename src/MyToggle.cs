using UnityEngine;

/// <summary>
/// Sound or music switch of the settings and pause panels: shows its on or off image; a tap flips
/// what it shows, the panel's own handler switches the sound itself.
/// </summary>
public class MyToggle : MonoBehaviour
{
    public GameObject on;
    public GameObject off;
    bool isOn;

    public void InitOn()
    {
        isOn = true;
        Refresh();
    }

    public void InitOff()
    {
        isOn = false;
        Refresh();
    }

    public void OnClick()
    {
        isOn = !isOn;
        Refresh();
    }

    public bool CanPlaySound()
    {
        return isActiveAndEnabled;
    }

    void Refresh()
    {
        on.SetActive(isOn);
        off.SetActive(!isOn);
    }
}
