/*
 * Builds one shop preview object per hero, alternating between two prefabs, and shows only the one
 * that matches a 1-based index; the left and right buttons cycle that index with wraparound.
 * RefreshUI fills the name and price from GameData and sets the button to buy, equip or equipped
 * from UserData. OnEquipClick buys or equips the shown hero and then redraws. The preview objects
 * are hidden when the panel is disabled and shown again when it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class HeroPanel : MonoBehaviour {

	private List<GameObject> heroes = new List<GameObject> ();
	public Text bowName;
	public Text Price;

	public Button Equip;
	public Text EquipTxt;
	public Image Coin;

	private int index = 1;
	/// <summary>
	/// limite is read once from GameShare.HeroMax when the panel is created; every loop here
	/// assumes heroes holds exactly this many entries.
	/// </summary>
	private int limite = GameShare.HeroMax;
	public ShopToggleGroup tgroup;


	public void Awake() {
	}

	public void OnDestroy() {
	}

	// Use this for initialization
	void Start () {
		for (int i = 0; i < limite; i++) {		
			string path = "";
			// Odd hero numbers use GGShop1 and even ones use GGShop2; for example i = 1 is hero 2,
			// which gets GGShop2.
			if ((i + 1) % 2 == 0) {
				path = "prefab/hero/GGShop2";
			} else {
				path = "prefab/hero/GGShop1";
			}
			GameObject hero = GameObject.Instantiate (LoadingManager.GetInstance ().GetObject (path)) as GameObject;
			hero.SetActive (false);
			hero.transform.localPosition = new Vector3 (0, -0.78f, 0.67f);
			hero.transform.localEulerAngles = new Vector3 (0, 173, 0);

			heroes.Add (hero);

			// ShopIndex is 1-based: the object in heroes[0] shows hero 1.
			hero.GetComponent<CombineHero>().ShopIndex = i + 1;
		}

		RefreshBow ();
		RefreshUI ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	//< up
	public void OnClickLeft() {
		index--;
		// Wraps from the first hero to the last; with limite 4, index 1 goes to 0 and then becomes
		// 4.
		if (index == 0) {
			index = limite;
		}
		RefreshBow ();
		RefreshUI ();
	}

	//> down
	public void OnClickRight() {
		index++;
		if (index == (limite + 1)) {
			index = 1;
		}
		RefreshBow ();
		RefreshUI ();
	}

	public void RefreshBow() {
		for (int i = 0; i < limite; i++) {
			if ((i + 1) == index) {
				heroes[i].SetActive(true);
			} else {
				heroes[i].SetActive(false);
			}
		}
	}

	public void RefreshUI() {
		// HeroData is indexed by the 1-based hero number, not by the position in the heroes list.
		bowName.text = GameData.GetInstance ().HeroData [index].name;
		Price.text = GameData.GetInstance().HeroData[index].price.ToString();
		if (UserData.GetInstance ().HaveOwnHero (index)) {
			if (UserData.GetInstance ().HaveEquipHero (index)) {
				EquipTxt.text = "Equiped";
				EquipTxt.color = new Color (1f, 1f, 1f, 0.5f);
				Equip.interactable = false;

				EquipTxt.gameObject.SetActive (true);
				Price.gameObject.SetActive (false);
				Coin.gameObject.SetActive (false);
			} else {
				EquipTxt.text = "Equip";
				EquipTxt.color = new Color (1f, 1f, 1f, 1f);
				Equip.interactable = true;

				EquipTxt.gameObject.SetActive (true);
				Price.gameObject.SetActive (false);
				Coin.gameObject.SetActive (false);
			}
		} else {
			Price.text = GameData.GetInstance().HeroData[index].price.ToString();
			Equip.interactable = true;

			EquipTxt.gameObject.SetActive (false);
			Price.gameObject.SetActive (true);
			Coin.gameObject.SetActive (true);
		}
		// tgroup gets the same index, so the toggle row matches the hero being shown.
		tgroup.RefreshToggle (index);
	}

	/// <summary>
	/// Destroys every hero object; after this RefreshBow and HideBows must not run, because heroes is
	/// empty.
	/// </summary>
	public void Clear() {
		for (int i = 0; i < limite; i++) {
			GameObject.Destroy(heroes[i]);
		}
		heroes.Clear ();
	}

	public void HideBows() {
		for (int i = 0; i < limite; i++) {
			// The check skips entries whose objects Unity has already destroyed.
			if (heroes[i]) {
				heroes[i].SetActive(false);
			}
		}
	}

	public void OnDisable() {
		// OnEnable runs before Start fills heroes, so an empty list is skipped here and in
		// OnEnable.
		if (heroes != null && heroes.Count != 0) {
			HideBows ();
		}
	}

	public void OnEnable() {
		if (heroes != null && heroes.Count != 0) {
			RefreshBow ();
		}
	}

	public void OnEquipClick() {
		if (UserData.GetInstance ().HaveOwnHero (index)) {
			//equip
			if (UserData.GetInstance ().HaveEquipHero (index) == false) {
				UserData.GetInstance ().EquipHero (index);
				RefreshUI ();
			}
		} else {
			// A purchase takes the coins, unlocks the hero and equips it in one step. When coins
			// are short, it only broadcasts Msg_PopCoinNotEnough, which the scene handlers answer
			// with a buy-coin panel.
			if (UserData.GetInstance ().GetCoin () >= GameData.GetInstance ().HeroData [index].price) {
				//unlock
				UserData.GetInstance ().UnlockHero (index);
				UserData.GetInstance ().AddCoin (-GameData.GetInstance ().HeroData [index].price);
				UserData.GetInstance ().EquipHero (index);
				RefreshUI ();
			} else {
				//pop coin not enough
				BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_PopCoinNotEnough", null);
			}
		}
	}
}
