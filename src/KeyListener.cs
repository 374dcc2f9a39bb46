using UnityEngine;

/// <summary>
/// Hands the back key (Escape) to LayerOderManager every frame it is pressed.
/// </summary>
public class KeyListener : BaseAllSceneSingleton<KeyListener>
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            LayerOderManager.GetInstance().OnKeyBack();
        }
    }
}
