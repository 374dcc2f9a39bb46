/*
 * Confirms a coin purchase described by data. Start writes the prompt for arrows (BuyType 1) or
 * for a bow sight, parks the card above the screen, slides it in and registers with
 * LayerOderManager. Confirming deducts the price and broadcasts a game UI refresh. Both confirm
 * and close slide the card out and destroy the panel.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BuySurePanel : MonoBehaviour, LayerOderInterface
{
	public RectTransform bg;
	public Text text;
	public Text descText;

	public BuyData data {get; set;}

	// Set once the slide-out starts, so a second tap while it runs neither pays nor closes again.
	bool closing;

	// Use this for initialization
	void Start () 
	{
		

		// data must be assigned before Start runs, or this line throws.
		if (data.BuyType == 1)
		{
			text.text = "Do you want to buy arrows with <color=#ffa300ff>"+data.price+ "</color> coins for this round？";
			descText.text = "Function : Wind - " + GameData.GetInstance().arrowData[data.id].Defend;
		}else
		{
			text.text = "Do you want to buy 1 Bow sight with <color=#ffa300ff>"+data.price+ "</color> coins？";
			descText.text = "Function : The score = 10";
		}

		// Offsets the card 1700 up, so the IntoAct tween, after a 0.3 s pause, slides it down to
		// (0, 100).
		bg.anchoredPosition += new Vector2(0,1700);
		StartCoroutine(IntoAct());

		LayerOderManager.GetInstance().Push(this);
	}
	void OnDestroy()
	{
		//移除层级
		LayerOderManager.GetInstance().Remove(this);
	}
	public void OnBack()
	{
		OnClickClose();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClickClose()
	{
		OutToAct();
	}
	public void OnClickOk()
	{
		if (closing)
			return;
		UserData.GetInstance().AddCoin(-data.price);
		OutToAct();
		BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GameUIRefresh", null);
	}

	public IEnumerator IntoAct()
	{
		yield return new WaitForSeconds(0.3f);
		bg.DOAnchorPos(new Vector2(0,100),0.3f).SetEase(Ease.OutBack);
	}

	public void OutToAct()
	{
		if (closing)
			return;
		closing = true;

		Sequence seq = DOTween.Sequence();
		seq.Append(bg.DOAnchorPos(new Vector2(0,1800),0.3f).SetEase(Ease.OutSine));
		seq.AppendCallback(()=>
		{
			Destroy(this.gameObject);
			
		});
		seq.SetAutoKill().Play();
	}
}
