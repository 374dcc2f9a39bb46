using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the open views in the order they were pushed; the back key goes to the last one.
/// </summary>
public class LayerOderManager
{
    private static LayerOderManager _instance;

    private List<LayerOderInterface> views = new List<LayerOderInterface>();

    public static LayerOderManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new LayerOderManager();
        }
        return _instance;
    }

    public void Push(LayerOderInterface view)
    {
        views.Remove(view);
        views.Add(view);
    }

    public void Remove(LayerOderInterface view)
    {
        views.Remove(view);
    }

    /// <summary>
    /// Runs OnBack of the last pushed view that still exists; views whose object was destroyed
    /// without removing themselves are dropped on the way.
    /// </summary>
    public void OnKeyBack()
    {
        for (int i = views.Count - 1; i >= 0; i--)
        {
            if ((views[i] as Object) == null)
            {
                views.RemoveAt(i);
                continue;
            }
            views[i].OnBack();
            return;
        }
    }
}
