/*
 * Daily sign-in popup. It sets each of seven buttons to signed, signable or locked from the user's
 * current sign day and shows each day's coin amount. It then slides in, and records the sign-in
 * when closed, whether through the button or through OnBack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DailyPanel : MonoBehaviour, LayerOderInterface {

    public RectTransform bg;
    public DailyButton[] btns = new DailyButton[7];

    // Use this for initialization
    void Start()
    {
        int index = UserData.GetInstance().GetSignDayIndex();
        for (int i = 1; i <= 7; i++)
        {
            if (i < index)
            {
                // Example: index 3 with day 3 unsigned marks days 1 and 2 signed, day 3 signable,
                // and days 4 to 7 locked.
                btns[i - 1].SignedDay();
            }
            else if (i == index)
            {
                if (UserData.GetInstance().IsSign(i))
                {
                    btns[i - 1].SignedDay();
                }
                else
                {
                    btns[i - 1].CanSignDay();
                }
            }
            else
            {
                btns[i - 1].CannotSignDay();
            }
            // SignData is read with keys 1 to 7, while btns is indexed 0 to 6.
            btns[i - 1].InitCoin(GameData.GetInstance().SignData[i].coin);
        }
        bg.anchoredPosition += new Vector2(0, 1700);
        StartCoroutine(IntoAct());

        LayerOderManager.GetInstance().Push(this);
    }

    private void OnDestroy()
    {
        LayerOderManager.GetInstance().Remove(this);
    }

    public void OnBack()
    {
        OnClickSign();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickSign()
    {
        UserData.GetInstance().Sign();

        OutToAct();
    }

    public IEnumerator IntoAct()
    {
        yield return new WaitForSeconds(0.3f);
        bg.DOAnchorPos(new Vector2(0, 0), 0.3f).SetEase(Ease.OutBack);

    }

    public void OutToAct()
    {
        // Two 0.3 s moves to the same point run back to back, so the panel leaves view after 0.3 s
        // and is destroyed after about 0.6 s.
        Sequence s = DOTween.Sequence();
        s.Append(bg.DOAnchorPos(new Vector2(0, 1800), 0.3f).SetEase(Ease.OutSine));

        s.Append(bg.DOAnchorPos(new Vector2(0, 1800), 0.3f).SetEase(Ease.OutSine));
        s.AppendCallback(() =>
        {
            Destroy(this.gameObject);
        });
        s.SetAutoKill(true);
        s.Play();

    }

}
