using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dots left behind a flying arrow; a dot is made the first time its index is used.
/// </summary>
public class BallDrawer : MonoBehaviour
{
    public GameObject ball;
    List<GameObject> balls = new List<GameObject>();

    public void SetPos(int index, Vector3 pos)
    {
        while (balls.Count <= index)
        {
            GameObject go = Instantiate(ball);
            go.transform.SetParent(transform, true);
            balls.Add(go);
        }
        balls[index].transform.position = pos;
        balls[index].SetActive(true);
    }

    public void HideAll()
    {
        foreach (GameObject go in balls)
        {
            go.SetActive(false);
        }
    }
}
