/*
 * Boot scene setup. Awake only creates the manager singletons and reads saved settings; Start
 * registers this scene, loads game and user data and requests the menu music.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneInit : SceneBase
{
	public SceneInit()
	{

	}

    //Unity 中的AWake - 初始化一切，只有初始化，没有游戏逻辑
    void Awake()
    {
        IOSAdManager.GetInstance();
        SDKManager.GetInstance();
        //音效管理
        SoundManager.GetInstance();
        //层级
        LayerOderManager.GetInstance();
        //按键监听
        BaseAllSceneSingleton<KeyListener>.GetInstance();
        // Saved values fall back to defaults when absent: removead 0 and guide 1.
        SDKManager.RemoveAD = UnityEngine.PlayerPrefs.GetInt("removead", 0);
        GameConfig.guide = PlayerPrefs.GetInt("guide", 1);
        // Keeps the game running when the app loses focus; the frame rate target is 60 on Android
        // and on every other platform.
        Application.runInBackground = true;
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 60;
        }

    }
	
    //Unity 中的Start - 游戏逻辑的开始
    void Start ()
	{
        //挂载到场景信息
        ManagerScene.CurScene = this.transform;
        
        //读取游戏数据，并保存游戏静态数据
        GameData.GetInstance().GetData();
        //设置金币，boss解锁，弓箭购买
        UserData.GetInstance();
        //加载相关
        LoadingManager.GetInstance();
        //播放BGM
        MicData data = new MicData("BGmenu",true);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("PLAY_BGM", data);
    }
	
    void Update ()
	{

	}
}
