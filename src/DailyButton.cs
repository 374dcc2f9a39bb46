/*
 * Shows one day's reward slot in a daily sign-in panel. The state methods show or hide the
 * current-day marker, restore or dim the coin tint, and enable or disable the collect button.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyButton : MonoBehaviour {
    public GameObject CurDay;
    public Button Collect;
    public Image Coin;
    public Text CoinNum;
    public int day;
    void Start() {

    }

    void Update() {

    }

    public void CanSignDay() {
        CurDay.SetActive(true);
        Coin.color = new Color(1, 1, 1, 1);
        Collect.interactable = true;

    }

    public void SignedDay() {
        CurDay.SetActive(false);
        Coin.color = new Color(0.4f, 0.4f, 0.4f, 1f);
        Collect.interactable = false;

    }

    public void CannotSignDay() {
        CurDay.SetActive(false);
        Coin.color = new Color(0.4f, 0.4f, 0.4f, 1f);
        Collect.interactable = false;
    }

    public void InitCoin(int coin) {
        // A coin value of 50 displays as "+50".
        CoinNum.text =  "+" + coin.ToString();
    }
}
