/*
 * Bounces seven transforms in turn, forever: each moves up 50 units and back down in 0.2 s steps,
 * so one pass takes 7 × 0.4 = 2.8 s. The sprites array needs seven entries.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LoadingText : MonoBehaviour {
    private Tweener tween;
    public Transform[] sprites = new Transform[7];
	// Use this for initialization
	void Start () {
        StartCoroutine(Anim());
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator Anim()
    {
        while (true)
        {
            for (int i = 0; i < 7; i++)
            {
                yield return sprites[i].DOBlendableLocalMoveBy(new Vector3(0,50,0), 0.2f).SetEase(Ease.InSine).WaitForCompletion();
                yield return sprites[i].DOBlendableLocalMoveBy(new Vector3(0, -50, 0), 0.2f).SetEase(Ease.OutSine).WaitForCompletion();
            }
         
        }
    }
}
