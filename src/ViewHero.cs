/*
 * Builds the hero shop as a row of 3D hero models arranged around a centre slot and lets the
 * player move through them with the arrow buttons or a horizontal swipe. Start creates every model
 * with own, lock and shadow children, then InitUI sets the buy or play button, the price and the
 * arrow state for the current index. ScrollToNext and ScrollToPre change index and tween every
 * model to its new slot. A purchase spends coins through UserData and re-emits the markers, and a
 * coin shortage is broadcast as Msg_PopCoinNotEnough.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Character shop carousel. index is the 1-based hero id in the centre, and heroes[i] holds hero i +
/// 1.
/// </summary>
public class ViewHero : MonoBehaviour,LayerOderInterface
{
    /// <summary>
    /// Number of heroes in the carousel; index stays between 1 and this value.
    /// </summary>
    private int limite = 10;
    private int index = 1;
    public GameObject btnBuy;
    public GameObject btnPlay;
    public Text price;
    public Button left;
    public Button right;
    public CanvasGroup canvas;
    Vector2 startPos = Vector2.zero;
    /// <summary>
    /// Centre slot. Other heroes sit at height 0.2, 1.8 units further out on x and 0.7 further
    /// along z for each step away from the centre.
    /// </summary>
    Vector3 midPos = new Vector3(0, 0.41f, -6f);
    List<GameObject> heroes = new List<GameObject>();
    private void Awake()
    {
        // Starts from the equipped hero, so the shop opens centred on it.
        index = UserData.GetInstance().GetEquipHero();
    }
    void OnDestroy()
    {
        LayerOderManager.GetInstance().Remove(this);
    }
    private void Start()
    {
        int Offset = 0;
        for (int i = 0; i < limite; i++)
        {
            string path;
            // Even ids use GGShop2 and odd ids use GGShop1.
            if ((i + 1) % 2 == 0)
                path = @"prefab/hero/GGShop2";
            else
                path = @"prefab/hero/GGShop1";

            // The model is created without a parent, so the localPosition set here equals the
            // world position that the scroll methods' DOMove tweens later target.
            GameObject preHero = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
            if (i + 1 == index)
            {
                preHero.transform.localPosition = midPos;
                preHero.GetComponent<Animator>().SetBool("idle", false);
            }
            else if (i + 1 < index)
            {
                // Layout with index 3: hero 1 (i = 0) gets Offset 2, so x = -3.6 and z = -4.6;
                // hero 5 also gets Offset 2 but to the right, at x = 3.6. Only the centred hero
                // has idle set to false.
                Offset = index - i - 1;
                preHero.transform.localPosition = new Vector3(midPos.x - Offset * 1.8f, 0.2f, midPos.z + Offset * 0.7f);
                preHero.GetComponent<Animator>().SetBool("idle", true);
            }
            else
            {
                Offset = i + 1 - index;
                preHero.transform.localPosition = new Vector3(midPos.x + Offset * 1.8f, 0.2f, midPos.z + Offset * 0.7f);
                preHero.GetComponent<Animator>().SetBool("idle", true);
            }
            preHero.transform.localEulerAngles = new Vector3(0, 180f, 0);
            heroes.Add(preHero);
            // OnClickBuy finds these markers by their instantiated names own(Clone) and
            // lock(Clone), so they must remain direct children with those names.
            GameObject own = Instantiate(LoadingManager.GetInstance().GetObject(@"prefab/hero/own")) as GameObject;
            GameObject locked = Instantiate(LoadingManager.GetInstance().GetObject(@"prefab/hero/lock")) as GameObject;
            own.transform.SetParent(preHero.transform, false);
            locked.transform.SetParent(preHero.transform, false);
            own.transform.localPosition = new Vector3(0, 0, 0);
            locked.transform.localPosition = new Vector3(0, 0, 0);
            // Only one of the two markers emits a single particle, depending on whether hero i + 1
            // is owned.
            if (UserData.GetInstance().HaveOwnHero(i + 1))
                own.GetComponent<ParticleSystem>().Emit(1);
            else
                locked.GetComponent<ParticleSystem>().Emit(1);
            GameObject shadow = Instantiate(LoadingManager.GetInstance().GetObject(@"prefab/hero/shadow")) as GameObject;
            shadow.transform.SetParent(preHero.transform, false);
            shadow.transform.localPosition = new Vector3(0, 0.015f, 0);
            preHero.GetComponent<CombineHero>().ShopIndex = i + 1;
        }
        InitUI();
        LayerOderManager.GetInstance().Push(this);
        canvas.DOFade(1.0f, 1.0f).SetEase(Ease.Linear);
    }
    private void Update()
    {
    }
    public void OnClickBack()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "start");
    }
    public void OnClickSetting()
    {
        GameObject SettingPanel = Instantiate(LoadingManager.GetInstance().GetObject(@"prefab/ui/settingPanel")) as GameObject;
        SettingPanel.transform.SetParent(transform.parent, false);
    }
    public void OnBack()
    {
        OnClickBack();
    }
    private void InitUI()
    {
        // The price is looked up only for unowned heroes, using the 1-based id as the HeroData
        // key. The arrows are disabled at the two ends of the range.
        if (UserData.GetInstance().HaveOwnHero(index))
        {
            btnBuy.SetActive(false);
            btnPlay.SetActive(true);

        }
        else
        {
            btnBuy.SetActive(true);
            btnPlay.SetActive(false);
            price.text = GameData.GetInstance().HeroData[index].price.ToString();
        }
        if (index == limite)
        {
            right.interactable = false;
        }
        else
        {
            right.interactable = true;
        }
        if (index == 1)
        {
            left.interactable = false;
        }
        else
        {
            left.interactable = true;
        }
    }
    public void ScrollToNext()
    {
        // This guard keeps index within range for swipes as well, which reach here without going
        // through the disabled right arrow.
        if (index + 1 > limite)
            return;
        // index changes before the loop so every offset is measured from the new centre. All
        // models tween together over 0.3 s, and InitUI then updates the buttons for the new hero.
        index++;
        int Offset = 0;
        for (int i = 0; i < limite; i++)
        {
            if (i + 1 == index)
            {
                heroes[i].transform.DOMove(midPos, 0.3f).SetEase(Ease.Linear);
                heroes[i].GetComponent<Animator>().SetBool("idle", false);
            }
            else if (i + 1 < index)
            {
                Offset = index - i - 1;
                heroes[i].transform.DOMove(new Vector3(midPos.x - Offset * 1.8f, 0.2f, midPos.z + Offset * 0.7f), 0.3f).SetEase(Ease.Linear);
                heroes[i].GetComponent<Animator>().SetBool("idle", true);
            }
            else
            {
                Offset = i + 1 - index;
                heroes[i].transform.DOMove(new Vector3(midPos.x + Offset * 1.8f, 0.2f, midPos.z + Offset * 0.7f), 0.3f).SetEase(Ease.Linear);
                heroes[i].GetComponent<Animator>().SetBool("idle", true);
            }
        }
        InitUI();
    }
    public void ScrollToPre()
    {
        // Mirrors ScrollToNext with lower bound 1; the layout loop is the same.
        if (index - 1 < 1)
            return;
        index--;
        int Offset = 0;
        for (int i = 0; i < limite; i++)
        {

            if (i + 1 == index)
            {
                heroes[i].transform.DOMove(midPos, 0.3f).SetEase(Ease.Linear);
                heroes[i].GetComponent<Animator>().SetBool("idle", false);
            }
            else if (i + 1 < index)
            {
                Offset = index - i - 1;
                heroes[i].transform.DOMove(new Vector3(midPos.x - Offset * 1.8f, 0.2f, midPos.z + Offset * 0.7f), 0.3f).SetEase(Ease.Linear);
                heroes[i].GetComponent<Animator>().SetBool("idle", true);
            }
            else
            {
                Offset = i + 1 - index;
                heroes[i].transform.DOMove(new Vector3(midPos.x + Offset * 1.8f, 0.2f, midPos.z + Offset * 0.7f), 0.3f).SetEase(Ease.Linear);
                heroes[i].GetComponent<Animator>().SetBool("idle", true);
            }
        }
        InitUI();
    }
    public void OnClickCoin()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_PopCoinNotEnough", null);
    }
    public void OnClickBuy()
    {
        int cost = GameData.GetInstance().HeroData[index].price;
        // Coins are compared with >=, so an exact balance is enough. The purchase also equips the
        // hero, and InitUI then swaps the buy button for play.
        if (UserData.GetInstance().GetCoin() >= cost)
        {
            UserData.GetInstance().AddCoin(-cost);
            UserData.GetInstance().UnlockHero(index);
            UserData.GetInstance().EquipHero(index);
            InitUI();
            // Re-applies the markers on every hero: owned ones emit the own particle and stop the
            // lock one, and the rest do the reverse.
            for (int i = 0; i < limite; i++)
            {
                if (UserData.GetInstance().HaveOwnHero(i + 1))
                {
                    heroes[i].transform.FindChild("own(Clone)").GetComponent<ParticleSystem>().Emit(1);
                    heroes[i].transform.FindChild("lock(Clone)").GetComponent<ParticleSystem>().Stop();
                }
                else
                {
                    heroes[i].transform.FindChild("lock(Clone)").GetComponent<ParticleSystem>().Emit(1);
                    heroes[i].transform.FindChild("own(Clone)").GetComponent<ParticleSystem>().Stop();
                }
            }

        }
        else
        {
            // A shortage sends the same message as the coin button, which SceneHero answers by
            // opening the coin panel.
            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_PopCoinNotEnough", null);
        }
    }
    public void OnClickPlay()
    {
        // btnPlay is active only when the centred hero is owned, as set in InitUI.
        UserData.GetInstance().EquipHero(index);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "map");
    }
    public void BeginDrag(BaseEventData data)
    {
        startPos = (data as PointerEventData).position;
    }
    public void EndDrag(BaseEventData data)
    {
        // Swipe direction is the x difference in screen pixels from BeginDrag. A move right by
        // more than 10 goes to the previous hero, a move left by more than 10 goes to the next,
        // and anything within ±10 does nothing. For example, 500 to 460 gives -40 and scrolls to
        // the next hero.
        Vector2 pos = (data as PointerEventData).position;
        float dis = pos.x - startPos.x;
        if (dis > 10)
        {
            ScrollToPre();
        }
        else if(dis<-10)
        {
            ScrollToNext();
        }
    }
}
