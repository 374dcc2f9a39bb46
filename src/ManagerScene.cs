using UnityEngine;

//场景管理器
public class ManagerScene
{
	//当前场景;
	public static Transform CurScene { get; set; }
}


public class SceneBase : MonoBehaviour
{
	public Transform UIRoot;
}
/// <summary>
/// The values are the scene names to load, and they can differ from the constant name: Scene_Battle
/// loads "game".
/// </summary>
public class SceneDefine
{
	/// <summary>
	/// 初始化场景
	/// </summary>
	public const string Scene_Init = "init";
	/// <summary>
	/// 开始场景
	/// </summary>
	public const string Scene_Start = "start";
	/// <summary>
	///大地图场景-巡逻
	/// </summary>
	public const string Scene_Map = "map";
	/// <summary>
	/// 战斗场景
	/// </summary>
	public const string Scene_Battle = "game";
	/// <summary>
	/// 读取场景
	/// </summary>
	public const string Scene_Loading = "loading";
	/// <summary>
	/// 商店场景
	/// </summary>
	public const string Scene_Shop = "shop";
}
