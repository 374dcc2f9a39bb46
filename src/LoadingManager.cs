using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene switching through the loading scene, and a cache of the Resources the views load.
/// </summary>
public class LoadingManager
{
    // An empty lastView means the current view is the first one after launch.
    public static string lastView = string.Empty;
    public static string curView = string.Empty;

    private static LoadingManager _instance;

    private Dictionary<string, Object> objects = new Dictionary<string, Object>();

    public static LoadingManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new LoadingManager();
            BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_GoTo", _instance.OnGoTo);
        }
        return _instance;
    }

    /// <summary>
    /// data is the name of the scene to go to; the loading scene loads it.
    /// </summary>
    void OnGoTo(object data)
    {
        lastView = curView;
        curView = (string)data;
        SceneManager.LoadScene(SceneDefine.Scene_Loading);
    }

    public Object GetObject(string path)
    {
        if (objects.ContainsKey(path))
            return objects[path];
        Object obj = Resources.Load(path);
        objects.Add(path, obj);
        return obj;
    }

    public void StartLoad()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_LoadDone", null);
    }

    public void UnLoadLastViewRes()
    {
        objects.Clear();
        Resources.UnloadUnusedAssets();
    }
}
