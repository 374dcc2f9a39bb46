using UnityEngine;

/// <summary>
/// Level-1 tutorial on the game panel: the press-and-drag hint, then the release hint.
/// </summary>
public class Guide : MonoBehaviour
{
    public GameObject step1;
    public GameObject step2;

    public void Step1()
    {
        step1.SetActive(true);
        step2.SetActive(false);
    }

    public void Step2()
    {
        step1.SetActive(false);
        step2.SetActive(true);
    }

    public void GuideOver()
    {
        step1.SetActive(false);
        step2.SetActive(false);
        // Once over, the tutorial is not shown again, also after a restart.
        GameConfig.guide = 0;
        PlayerPrefs.SetInt("guide", 0);
    }
}
