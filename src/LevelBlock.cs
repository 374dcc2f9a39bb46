/*
 * Draws one level tile on the map from the LevelData given to Init. Locked tiles show the lock
 * view; unlocked ones show the level number and a medal picked by Metal. A tap on an unlocked tile
 * stores the level id, its LevelInfo asset and the player's saved data in GameConfig. It then
 * either opens the gift panel or asks for the game scene through Msg_GoTo. The tile listens for
 * Msg_SelectLevel from Awake until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBlock : MonoBehaviour
{
    LevelData levelData;

    public GameObject SelectLock;
    public GameObject SelectUnlock;
    public Text SelectLevelTxt;
    public GameObject SelectMedalImg;
    public GameObject SelectGoldImg;
    public GameObject SelectSilverImg;
    public GameObject SelectTongImg;

    public bool Selected { get; set; }
  


    void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_SelectLevel", OnMsgSelected);
    }
    void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_SelectLevel", OnMsgSelected);
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Init(LevelData data)
    {
        levelData = data;
        InitUI();
      
    }
    //初始化
    void InitUI()
    {
        if (UserData.GetInstance().IsLevelUnlock(levelData.id))
        {
            SelectUnlock.SetActive(true);
            SelectLock.SetActive(false);
            SelectLevelTxt.text = levelData.id.ToString();
            switch(levelData.Metal)
            {
                case 0:
                    {
                        // Metal 0 hides the medal group but leaves the three medal images as they
                        // were.
                        SelectMedalImg.SetActive(false);
                        break;
                    }
                case 1:
                    {
                        SelectMedalImg.SetActive(true);
                        SelectTongImg.SetActive(true);
                        SelectSilverImg.SetActive(false);
                        SelectGoldImg.SetActive(false);
                        break;
                    }
                case 2:
                    {
                        SelectMedalImg.SetActive(true);
                        SelectTongImg.SetActive(false);
                        SelectSilverImg.SetActive(true);
                        SelectGoldImg.SetActive(false);
                        break;
                    }
                // Metal 3, or any other value outside 0 to 2, shows the gold image.
                default:
                    {
                        SelectMedalImg.SetActive(true);
                        SelectTongImg.SetActive(false);
                        SelectSilverImg.SetActive(false);
                        SelectGoldImg.SetActive(true);
                        break;
                    }
            }
      
        
        }
        else
        {
            SelectUnlock.SetActive(false);
            SelectLock.SetActive(true);
        }
    }
    public void OnClickLevel()
    {

        // levelData must already be set by Init; locked tiles ignore the tap.
        if (!UserData.GetInstance().IsLevelUnlock(levelData.id))
        {
            return;
        }
        else
        {
            GameConfig.LevelId = levelData.id;
            // Builds the resource path from the id, so id 7 loads "levels/level_7". The as cast
            // leaves config null if the asset is missing or is not a LevelInfo.
            GameConfig.GetInstance().config = Resources.Load("levels/level_" + levelData.id) as LevelInfo;
            GameConfig.GetInstance().data = UserData.GetInstance().GetLevelInfo(levelData.id);
            if (SDKManager.IsGiftAvilable())
            {
                string path = "prefab/ui/giftPanel";
                GameObject panel = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
                // Parented to the current scene's UIRoot with worldPositionStays false, so it
                // keeps its prefab layout.
                panel.transform.SetParent(ManagerScene.CurScene.GetComponent<SceneBase>().UIRoot, false);
            }
            else
            {
                BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "game");
            }
         
        }
      

    }

    //选中关卡后的消息回调
    public void OnMsgSelected(object data)
    {

    }
}
