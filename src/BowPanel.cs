/*
 * Shows a bow shop page built the same way as the arrow page. Start spawns four bow models and a
 * shop effect. A 1-based index chooses which model is active and which bowData entry fills the
 * name, price and description. The arrow buttons wrap the index and redraw, and OnEquipClick
 * checks ownership and coins in UserData before equipping or buying. BowAround spins a model about
 * its local Y axis.
 */
using UnityEngine;
using UnityEngine.UI;
public class BowAround : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Adds 3 degrees about local Y every frame.
        transform.Rotate(new Vector3(0, 3, 0), Space.Self);
	}
}
public class BowPanel : MonoBehaviour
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
    /// Selected bow, from 1 to limite (4); it is the key into bowData and the UserData bow checks.
    /// </summary>
    private int index = 1;
    private int limite =4;
    #endregion
	public void Awake () 
    {
           
	}
    public void OnDestroy()
    {
        if (effect)
        {
            // Destroyed here because it was instantiated at scene root rather than under this
            // panel.
            Destroy(effect);
        }
    }
	// Use this for initialization
	void Start () 
    {
        effect = Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/shopeffect")) as GameObject;
        for (int i = 0; i < limite; i++)
        {
            string path = "prefab/bow/gong" + (i + 1);
            GameObject ins = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
            // Models start inactive and only RefreshBow unhides them; here they keep their prefab
            // scale and layer.
            ins.SetActive(false);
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
        if (index == 0)
        {
            // Index 1 moved left becomes 0 and wraps to 4.
            index = limite;
        }
        RefreshBow();
        RefreshUI();
    }
    public void OnClickRight()
    {
        index++;
        if (index == limite + 1)
        {
            // Index 4 moved right becomes 5 and wraps to 1.
            index = 1;
        }
        RefreshBow();
        RefreshUI();
    }
    public void RefreshBow()
    {
        for (int i = 0; i < limite; i++)
        {
            // Needs all four entries from Start; index 2 activates bows[1] and deactivates the
            // other three.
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
        bowName.text = GameData.GetInstance().bowData[index].Name;
        Price.text = GameData.GetInstance().bowData[index].Price.ToString();
        Desc.text = GameData.GetInstance().bowData[index].Desc;
      
        //判断当前按钮状态
        if (UserData.GetInstance().HaveOwnBow(index))
        {
            //有，但还要判断当前有没有装备
            if (UserData.GetInstance().HaveEquipBow(index))
            {
                // Equipped bow: dimmed label, disabled button, no price.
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
            Price.text = GameData.GetInstance().bowData[index].Price.ToString();
            // Unowned bow: the button stays usable so a tap tries to buy it.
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
            // Assumes the list still holds limite entries. Afterwards the list is empty, so
            // OnEnable and OnDisable skip their model work.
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
        if (bows!=null)
        {
            if (bows.Count != 0)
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
            // The list stays empty until Start runs, and the first OnEnable comes before Start,
            // hence the count check.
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
        if (UserData.GetInstance().HaveOwnBow(index))
        {
            //判断是否装备了
            if (!UserData.GetInstance().HaveEquipBow(index))
            {
                // Nothing happens for a bow that is already equipped.
                UserData.GetInstance().EquipBow(index);
                RefreshUI();
                MicData data = new MicData("equip", false);
                BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("PLAY_EFFECT", data);
            }
           
        }
        else
        {
            //判断钱够不够
            if (UserData.GetInstance().GetCoin()>=GameData.GetInstance().bowData[index].Price)
            {
                // Coins greater than or equal to the price buy the bow: unlock, deduct the price
                // through a negative AddCoin, equip, then redraw so the label shows "Equiped".
                UserData.GetInstance().UnlockBow(index);
                UserData.GetInstance().AddCoin(-GameData.GetInstance().bowData[index].Price);
                UserData.GetInstance().EquipBow(index);
                RefreshUI();
                MicData data = new MicData("equip", false);
                BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("PLAY_EFFECT", data);
            }
            else
            {
                // With coins below the price, nothing is changed and a coin pop-up message is sent
                // instead.
                BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_PopCoinNotEnough", null);
            }
        }
    }
}
