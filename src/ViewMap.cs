/*
 * Level map view. After a short delay, Init fills every LevelBlock on the paged scroll list,
 * twelve per page, from UserData, then scrolls to the page of the latest level. The view registers
 * with LayerOderManager and fades in over 1 s. Play starts the level set in GameConfig and falls
 * back to the latest level when none was chosen. The back, setting and coin buttons send messages
 * or open panels.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ViewMap : MonoBehaviour, LayerOderInterface
{
    public Transform ScrollContent; //滚动对象
    public PageView view;           //滚动组件
    public CanvasGroup canvas;      //canvas设置
    public ViewMap()
    {

    }
    void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_ChangeLevel", OnChangeLevel);
    }

    void OnDestroy()
    {
        //移除层级
        LayerOderManager.GetInstance().Remove(this);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_ChangeLevel", OnChangeLevel);
    }
    void Start()
    {
        //延时刷新
        StartCoroutine(DelayIniy());

        //把当前界面压入层级管理
        LayerOderManager.GetInstance().Push(this);
        canvas.DOFade(1f, 1f).SetEase(Ease.Linear);
    }

    void Update()
    {

    }
    //返回英雄界面
    public void OnClickBack()
    {
        // Leaving the map is a Msg_GoTo request for the hero view; OnBack sends the same.
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "hero");
      
    }
    public void OnClickSetting()
    {

        GameObject settingPanel = Instantiate(LoadingManager.GetInstance().GetObject("prefab/ui/settingPanel")) as GameObject;
        // The settings panel is placed beside this view under the same parent, not inside it.
        settingPanel.transform.SetParent(this.transform.parent, false);
    }
    public void OnClickPlay()
    {

        // No block tapped yet: the latest unlocked level, set up as LevelBlock.OnClickLevel does.
        if (GameConfig.GetInstance().config == null)
        {
            GameConfig.LevelId = UserData.GetInstance().GetLatestLevel();
            GameConfig.GetInstance().config = Resources.Load("levels/level_" + GameConfig.LevelId) as LevelInfo;
            GameConfig.GetInstance().data = UserData.GetInstance().GetLevelInfo(GameConfig.LevelId);
        }
        if (SDKManager.IsGiftAvilable())
        {
            string path = "prefab/ui/giftPanel";
            GameObject panel = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
            panel.transform.SetParent(this.transform.parent, false);
        }
        else
        {
            BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GoTo", "game");
        }
    }
  
    public void OnBack()
    {
        OnClickBack();
    }
    public IEnumerator DelayIniy()
    {
        yield return new WaitForFixedUpdate();
        Init();
    }

    public void Init()
    {
        int latestLevel = UserData.GetInstance().GetLatestLevel();
        // ScrollContent needs enough page children, each with twelve LevelBlock children, to cover
        // GameShare.LevelMax levels.
        int levelCount = GameShare.LevelMax;
        int pageIndex = 0;
        int slot = 0;
        for (int i = 1; i <= levelCount; i++)
        {
            bool isUnlock = UserData.GetInstance().IsLevelUnlock(i);
            LevelData data;
            if (isUnlock)
            {
             
                data = UserData.GetInstance().GetLevelInfo(i);
            }
            else
            {
                // Locked levels get a blank entry with only the id, so the tile can still draw as
                // locked.
                data = new LevelData();
                data.id = i;
                data.Metal = 0;
                data.Score = 0;
            }
            // Maps 1-based level i to page (i-1)/12 and slot (i-1)%12. Level 12 leaves remainder
            // 0, so it goes to page 0, slot 11; level 13 goes to page 1, slot 0.
            slot = i % 12;
            if (slot == 0)
            {
                pageIndex = i / 12 - 1;
                slot = 11;
            }
            else
            {
                pageIndex = i / 12;
                slot = slot - 1;
            }

             LevelBlock block = ScrollContent.GetChild(pageIndex).GetChild(slot).GetComponent<LevelBlock>();
             block.Init(data);
        }
        // The latest level uses the same page rule: level 24 scrolls to page 1, level 25 to page
        // 2.
        slot = latestLevel % 12;
        if (slot == 0)
        {
            pageIndex = latestLevel / 12 - 1;
        }
        else
        {
            pageIndex = latestLevel / 12;
        }
        view.ScrollToPage(pageIndex);
    }

    public void OnClickCoin()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_PopCoinNotEnough", null);
    }

    public void OnChangeLevel(object data)
    {
        if (GameData.test)
        {
            return;
        }
    }
}
