/*
 * Queues tips and broadcasts them one at a time as Msg_Tips, at least limite (2.2) seconds of
 * scaled time apart, each time Update runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TipsManager : BaseAllSceneSingleton<TipsManager> {

	private float count = 0;

	private Queue<TipInfo> tips = new Queue<TipInfo>();

	private float limite = 2.2f;
	
	// Update is called once per frame
	public void Update () {
		if (count <= 0 && tips.Count > 0) {
			count = limite;
			TipInfo tip = tips.Dequeue();
			BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_Tips", tip);
		} else {
			// count keeps falling while the queue is empty, so a tip pushed after a long pause
			// goes out on the next Update.
			count -= Time.deltaTime;
		}
	}

	public void PushTip(TipInfo info) {
		tips.Enqueue (info);
	}
}
