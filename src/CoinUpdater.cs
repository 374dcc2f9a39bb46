/*
 * Keeps a Text on the same GameObject showing the user's coin total, refreshed on each
 * Msg_CoinUpdate message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinUpdater : MonoBehaviour {

    Text coin;
    public void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_CoinUpdate", OnCoinChange);
    }
    public void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_CoinUpdate", OnCoinChange);
    }

    // Use this for initialization
    void Start () {
        coin = this.GetComponent<Text>();

        // Shows the current total once, before any message arrives.
        OnCoinChange(null);
    }
	
    public void OnCoinChange(System.Object data)
    {
        // The message data is ignored; N0 formats 42000 as "42,000", using the current culture's
        // separators.
        coin.text = string.Format("{0:N0}", UserData.GetInstance().GetCoin());

    }

}
