using UnityEngine;

/// <summary>
/// MonoBehaviour singleton kept across scenes: the first GetInstance makes a GameObject named after
/// T, kept by DontDestroyOnLoad, with T added.
/// </summary>
public class BaseAllSceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T GetInstance()
    {
        // A destroyed instance compares equal to null, so it is made again.
        if (_instance == null)
        {
            GameObject go = new GameObject(typeof(T).Name);
            Object.DontDestroyOnLoad(go);
            _instance = go.AddComponent<T>();
        }
        return _instance;
    }
}
