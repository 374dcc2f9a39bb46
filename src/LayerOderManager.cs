using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the open views in the order they are drawn; the back key goes to the last one. A view is
/// pushed last, unless open views are drawn above it (later siblings under the same parent): then
/// it goes in below them.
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
        Transform t = ((Component)view).transform;
        int at = views.FindIndex(v => v as Component != null && ((Component)v).transform.parent == t.parent
            && ((Component)v).transform.GetSiblingIndex() > t.GetSiblingIndex());
        views.Insert(at < 0 ? views.Count : at, view);
    }

    public void Remove(LayerOderInterface view)
    {
        views.Remove(view);
    }

    /// <summary>
    /// Runs OnBack of the last view in the order that still exists; views whose object was destroyed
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
