/*
 * Shows an arrow shop page. Start spawns six arrow models and a shop effect, and the 1-based index
 * picks which model and which arrowData entry are on screen. The left and right buttons wrap the
 * index, then RefreshBow and RefreshUI redraw the model, text and button from GameData and
 * UserData. OnEquipClick buys or equips through UserData and broadcasts MSGCenter messages for a
 * sound or a coin pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowAround : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Turns 3 degrees about the local Z axis each frame, so the spin speed follows the frame
        // rate.
        transform.Rotate(new Vector3(0, 0, 3), Space.Self);
	}
}
public class ArrowPanel : MonoBehaviour
{
    public Text bowName;
    public Text Price;
    public Text Desc;
    public Text EquipTxt;
    public Image Coin;
    public Button Equip;
    public ShopToggleGroup tgroup;

 
    private GameObject effect;
    

    #region 属性
    private System.Collections.Generic.List<GameObject> bows = new System.Collections.Generic.List<GameObject>();
    /// <summary>
    /// Selection from 1 to limite; the same number is the key into arrowData and the UserData arrow
    /// checks.
    /// </summary>
    private int index = 1;
    private int limite =6;
    #endregion
	public void Awake () 
    {
           
	}
    public void OnDestroy()
    {
        // The effect is instantiated without a parent, so it is not removed along with this panel
        // and has to be destroyed here.
        if (effect)
        {
            Destroy(effect);
        }
    }
	// Use this for initialization
	void Start () 
    {
        effect = Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/shopeffect")) as GameObject;
        for (int i = 0; i < limite; i++)
        {
            string path = "prefab/arrow/jian" + (i + 1);
            GameObject ins = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
            ins.transform.localScale = Vector3.one*1.4f;
            // Each copy is scaled by 1.4, put on the "shop" layer and left inactive until
            // RefreshBow picks it.
            ins.layer = LayerMask.NameToLayer("shop");
            ins.SetActive(false);
            ins.AddComponent<ArrowAround>(); 
            bows.Add(ins);
        }
        //刷新
        RefreshBow();
        RefreshUI();
	}
	
	// Update is called once per frame
	void Update () 
    {
    }
    public void OnClickLeft()
    {
        index--;
        // Wraps below the first entry: with limite 6, index 1 becomes 0 and then 6.
        if (index == 0)
        {
            index = limite;
        }
        RefreshBow();
        RefreshUI();
    }
    public void OnClickRight()
    {
        index++;
        // Wraps past the last entry: index 6 becomes 7 and then 1.
        if (index == limite + 1)
        {
            index = 1;
        }
        RefreshBow();
        RefreshUI();
    }
    public void RefreshBow()
    {
        for (int i = 0; i < limite; i++)
        {
            // Afterwards exactly one model is active, the one in slot index - 1. This needs Start
            // to have filled all limite entries.
            if (i+1 == index)
            {
                bows[i].SetActive(true);
            }
            else
            {
                bows[i].SetActive(false);
            }
        }
    }
    public void RefreshUI()
    {
        bowName.text = GameData.GetInstance().arrowData[index].Name;
        Price.text = GameData.GetInstance().arrowData[index].Price.ToString();
        Desc.text = GameData.GetInstance().arrowData[index].Desc;
      
        //判断当前按钮状态
        if (UserData.GetInstance().HaveOwnArrow(index))
        {
            //有，但还要判断当前有没有装备
            if (UserData.GetInstance().HaveEquipArrow(index))
            {
                // Owned and equipped: the label reads "Equiped" at half alpha and the button is
                // disabled, with price and coin hidden.
                EquipTxt.text = "Equiped";
                EquipTxt.color = new Color(1, 1, 1, 0.5f);
                Equip.interactable = false;
                EquipTxt.gameObject.SetActive(true);
                Price.gameObject.SetActive(false);
                Coin.gameObject.SetActive(false);
            }
            else
            {
                EquipTxt.text = "Equip";
                EquipTxt.color = new Color(1, 1, 1, 1);
                Equip.interactable = true;
                EquipTxt.gameObject.SetActive(true);
                Price.gameObject.SetActive(false);
                Coin.gameObject.SetActive(false);
            }
        }
        else
        {
            //没有
            Price.text = GameData.GetInstance().arrowData[index].Price.ToString();
            // Not owned: price and coin icon replace the label, and the active button leads to the
            // purchase branch of OnEquipClick.
            Equip.interactable = true;
            EquipTxt.gameObject.SetActive(false);
            Price.gameObject.SetActive(true);
            Coin.gameObject.SetActive(true);
        }
       tgroup.RefreshToggle(index);
    }
    /// <summary>
    /// 清理
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < limite; i++)
        {
            Destroy(bows[i]);
        }
        bows.Clear();
    }
   
    public void HideBows()
    {
        for (int i = 0; i < limite; i++)
        {
            if (bows[i])
            {
                bows[i].SetActive(false);
            }
            
        }
    }

    public void OnDisable()
    {
        if (bows != null)
        {
            // OnDisable and OnEnable can run before Start has filled the list, so the count check
            // avoids indexing an empty list.
            if (bows.Count!=0)
            {
                HideBows();
            }
        
        }
        if (effect)
        {
            effect.SetActive(false);
        }
            
    }
    public void OnEnable()
    {
        if (bows != null)
        {
            if (bows.Count != 0)
            {
                RefreshBow();
            }
        
        }
        if (effect)
        {
            effect.SetActive(true);
        }
    }
    public void OnEquipClick()
    {
        //判断有没有
        if (UserData.GetInstance().HaveOwnArrow(index))
        {
            //判断是否装备了
            if (!UserData.GetInstance().HaveEquipArrow(index))
            {
                // Equips only when the arrow is owned and not yet equipped; an equipped arrow
                // falls through with no change.
                UserData.GetInstance().EquipArrow(index);
                RefreshUI();
                MicData data = new MicData("equip", false);
                BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("PLAY_EFFECT", data);
            }
           
        }
        else
        {
            //判断钱够不够
            if (UserData.GetInstance().GetCoin()>=GameData.GetInstance().arrowData[index].Price)
            {
                // Buys when coins are at least the price, so equal amounts pass: 100 coins for a
                // price of 100 leaves 0. The arrow is unlocked, paid for and equipped, then
                // redrawn.
                UserData.GetInstance().UnlockArrow(index);
                UserData.GetInstance().AddCoin(-GameData.GetInstance().arrowData[index].Price);
                UserData.GetInstance().EquipArrow(index);
                RefreshUI();
                MicData data = new MicData("equip", false);
                BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("PLAY_EFFECT", data);
            }
            else
            {
                // With too few coins nothing changes; the pop-up is left to whatever listens for
                // this message, such as SceneMap.
                BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_PopCoinNotEnough", null);
            }
        }
    }
}
