/*
 * Bridges in-app purchase, ads, store rating, exit and level reporting to native code. On iPhone
 * it goes through the __Internal externs, CppBridge and MetaUnity.invokeMeta, and on Android
 * through static methods of the current UnityPlayer activity; other platforms skip the platform
 * branches. GetInstance builds one scene-persistent object and runs Init once, and its instance
 * methods OnPaySuccess, OnPayFailed and PlayVedioCallBack turn incoming strings into MSGCenter
 * messages. Many ad calls share one gate that returns early when RemoveAD is 1, UserData is not
 * inited, or the latest level is below adLimite.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// SDK管理器，目前作用不大
/// </summary>
public class SDKManager : MonoBehaviour
{
	#region IAP
	/// <summary>
	/// These entry points are resolved from the native code linked into the iPhone player, and each
	/// call site below checks for IPhonePlayer before calling one.
	/// </summary>
	[DllImport("__Internal")]
	private static extern bool IsProductAvailable(); //询问product是否可用
	[DllImport("__Internal")]
	
	private static extern void RequstProductInfo(string s);// 请求可购买产品
	[DllImport("__Internal")]
	
	private static extern void BuyProduct(string s); // 购买产品
	[DllImport("__Internal")]
	
	private static extern void Restore(); // 调取恢复功能
	
	
	[DllImport("__Internal")]
	private static extern void InitIAPManager(); // 初始化购买
	#endregion
	public static int pauseNum;
	public static int overNum;
	public static int winNUm;
	
	/// <summary>
	/// Acts as a flag: 1 makes the gated ad calls return early and the gated checks report false.
	/// ShowPlatHomeAd also needs exactly 0 for its inner branch, so a value such as 2 passes its
	/// gate yet shows nothing.
	/// </summary>
	public static int RemoveAD;
	static SDKManager _instance;
	/// <summary>
	/// The first call creates the object, keeps it across scene loads and runs Init, so the iPhone
	/// purchase manager starts with it. Later calls return the cached instance. The static methods
	/// below do not need this instance.
	/// </summary>
	public static SDKManager GetInstance()
	{
		if (_instance == null)
		{
			GameObject go = new GameObject();
			_instance = go.AddComponent<SDKManager>();
			go.name = "sdkmanager";
			
			DontDestroyOnLoad(go);
			_instance.Init();
		}
		return _instance;
	}
	
	//初始化
	public void Init()
	{
		// Only the iPhone player starts a purchase manager here; on other platforms Init does
		// nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			InitIAPManager();
		}
	}
	//购买
	public static void Buy(float money)
	{
		string id = string.Empty;
		// Every price below 100 maps to the single 099 product. Otherwise the price is truncated
		// to int and appended, so 299 gives the suffix 299 and 1999.5 gives 1999.
		if (money < 100)
		{
			id = "bow.master.shooting.king.free.ios.099";
		}
		else
		{
			id = "bow.master.shooting.king.free.ios." + (int)money;
		}
		// Only the iPhone uses the built id. Android receives the raw money value through the
		// activity's static pay method, and other platforms do nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			//购买产品
			BuyProduct(id);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			// The using blocks release both JNI references after the call, and every Android
			// branch below repeats this pattern to reach the current activity.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("pay", money);
				}
			}
		}
	}
	//恢复
	public static void RestoreProduct()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			//恢复产品
			Restore();
		}
	}
	
	
	/// <summary>
	/// Maps the product id to a message index by substring tests, checked in order: 099 gives 6,
	/// 299 gives 1, 499 gives 2, .999 gives 3, 1999 gives 4, and anything else gives 0. The dot in
	/// .999 keeps an id ending in .1999 from matching index 3, so it falls through to 4. A null s
	/// throws on Contains.
	/// </summary>
	public void OnPaySuccess(string s)
	{
		int index = 0;
		if (s.Contains("099"))
		{
			index = 6;
		}
		else if(s.Contains("299"))
		{
			index = 1;
		}
		else if(s.Contains("499"))
		{
			index = 2;
		}
		else if (s.Contains(".999"))
		{
			index = 3;
		}
		else if(s.Contains("1999"))
		{
			index = 4;
		}
		// Listeners of Msg_PaySuccess receive the index as the payload.
		BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_PaySuccess",index);
	}
	
	/// <summary>
	/// Uses the same index mapping as OnPaySuccess, so the two must change together. The failure
	/// key is spelled Msg_PayFaild, and listeners must match that exact string.
	/// </summary>
	public void OnPayFailed(string s)
	{
		int index = 0;
		if (s.Contains("099"))
		{
			index = 6;
		}
		else if(s.Contains("299"))
		{
			index = 1;
		}
		else if(s.Contains("499"))
		{
			index = 2;
		}
		else if (s.Contains(".999"))
		{
			index = 3;
		}
		else if(s.Contains("1999"))
		{
			index = 4;
		}
		
		
		BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_PayFaild", index);
	}
	
	
	
	//评论
	public static void Comment()
	{
		// Android calls the activity's commentApp, iPhone goes through CppBridge.GoToRate, and
		// other platforms do nothing.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("commentApp");
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			CppBridge.GoToRate();
		}
	}
	
	
	/////广告相关
	/// <summary>
	/// 开始播放横幅广告
	/// </summary>
	public static void ShowBanner()
	{
		// This gate is repeated in each gated ad call: RemoveAD of 1, uninitialised UserData, or a
		// latest level below adLimite returns early. With adLimite at 6, a latest level of 5 shows
		// nothing and 6 passes. inited is tested first, so UserData.GetInstance is reached only
		// after initialisation.
		if (RemoveAD == 1)
			return; 
		if (!UserData.inited){
			return;
		}
		
		if (UserData.GetInstance().GetLatestLevel()<adLimite){
			return;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("showBanner");
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_BANNER_AD_SHOW, "{\"page\":\"main\",\"entry\":\"" + "" + "\"}");
		}
	}
	
	/// <summary>
	/// 隐藏横幅广告
	/// </summary>
	public static void HideBanner()
	{
		// Hiding is not gated, so it reaches native code even when ads are removed or the level is
		// low.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("hideBanner");
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_BANNER_AD_HIDE, "");
		}
	}
	
	/// <summary>
	/// 有没有礼包
	/// </summary>
	/// <returns></returns>
	public static bool IsGiftAvilable()
	{
		if (RemoveAD == 1)
			return false; 
		if (!UserData.inited){
			return false;
		}
		
		if (UserData.GetInstance().GetLatestLevel()<adLimite){
			return false;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Only a flag of exactly 1 counts as available; any other value falls through
					// to the final false.
					int flag = jo.CallStatic<int>("isGiftAdAvailable");
					if (flag == 1)
					{
						return true;
					}
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Sends a check command, then returns IOSAdManager's hasGiftAd as read right after the
			// send, rather than a value returned by the command.
			MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_GIFT_AD_CHECK, "{\"page\":\"main\"}");
			return IOSAdManager.GetInstance().hasGiftAd;
		}
		return false;
	}
	
	/// <summary>
	/// 显示礼包
	/// </summary>
	public static void ShowGiftAd()
	{
		// Not gated, unlike IsGiftAvilable, so it reaches native code whatever RemoveAD or the
		// level is.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("showGiftAd");
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_GIFT_AD_SHOW, "{\"page\":\"main\"}");
		}
	}
	
	
	
	/// <summary>
	/// android 专用
	/// </summary>
	public static void ShowFullPost()
	{
		if (RemoveAD == 1)
			return; 
		if (!UserData.inited){
			return;
		}
		
		if (UserData.GetInstance().GetLatestLevel()<adLimite){
			return;
		}
		// After the gate, only Android shows this ad; the iPhone has no branch here.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("showFullPost");
				}
			}
		}
		
	}
	
	/// <summary>
	/// 这个有问题 慎用
	/// </summary>
	static RuntimePlatform plat = RuntimePlatform.Android;
	static RuntimePlatform platIOS = RuntimePlatform.IPhonePlayer;
	
	/// <summary>
	/// Android asks the activity for a quit alert, iPhone calls Application.Quit directly, and
	/// other platforms do nothing.
	/// </summary>
	public static void Exit()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("openQuitAlert");
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.Quit();
		}
	}
	
	public static string videoPos = "coin";
	
	/// <summary>
	/// Sets the minimum latest level for every gated ad. As a public static field, changing it
	/// moves the threshold for all gated calls at once.
	/// </summary>
	public static int adLimite = 6;
	
	
	public  void ShowPlatHomeAd()
	{
		if (RemoveAD == 1)
			return; 
		if (!UserData.inited){
			return;
		}
		
		if (UserData.GetInstance().GetLatestLevel()<adLimite){
			return;
		}
		if (RemoveAD == 0)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				// Android goes through ShowFullScreenAd with the Back position, which runs the
				// gate a second time before reaching native code.
				ShowFullScreenAd((int)FullScreenAdPos.Back);
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// iPhone requests two interstitials for the home page, position 1 then position 2,
				// each as its own invokeMeta call.
				string tmpParam = "{\"page\":\"" + "home" + "\",\"position\":\"" + 1 + "\",\"gapEnable\":\"" + "false" + "\"}";
				MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_INTERSTIAL_AD_SHOW, tmpParam);
				tmpParam = "{\"page\":\"" + "home" + "\",\"position\":\"" + 2 + "\",\"gapEnable\":\"" + "false" + "\"}";
				MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_INTERSTIAL_AD_SHOW, tmpParam);
				
			}
		}
	}
	
	
	
	public static void ShowFullScreenAd(int pos)
	{
		if (RemoveAD == 1)
			return; 
		if (!UserData.inited){
			return;
		}
		
		if (UserData.GetInstance().GetLatestLevel()<adLimite){
			return;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("ShowFullScreenAd",pos);
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
			// The iPhone position is one-based: pos 0 is sent as "1" and pos 2 as "3", while
			// Android gets pos unchanged.
			string tmpParam = "{\"page\":\"" + "main" + "\",\"position\":\"" + (pos + 1) + "\",\"gapEnable\":\"" + "false" + "\"}";
			MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_INTERSTIAL_AD_SHOW, tmpParam);
		}
		
	}
	
	
	/// <summary>
	/// The Pause, Win and Fail variants share the gate, but only Android has a branch; on iPhone
	/// they return without effect after the gate.
	/// </summary>
	public static void ShowFullScreenAdPause()
	{
		if (RemoveAD == 1)
			return; 
		if (!UserData.inited){
			return;
		}
		
		if (UserData.GetInstance().GetLatestLevel()<adLimite){
			return;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("ShowFullScreenAdPause");
				}
			}
		}
		
	}
	
	public static void ShowFullScreenAdWin()
	{
		if (RemoveAD == 1)
			return; 
		if (!UserData.inited){
			return;
		}
		
		if (UserData.GetInstance().GetLatestLevel()<adLimite){
			return;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("ShowFullScreenAdWin");
				}
			}
		}
		
	}
	
	public static void ShowFullScreenAdFail()
	{
		if (RemoveAD == 1)
			return; 
		if (!UserData.inited){
			return;
		}
		
		if (UserData.GetInstance().GetLatestLevel()<adLimite){
			return;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("ShowFullScreenAdFail");
				}
			}
		}
		
	}
	
	///// video
	/// <summary>
	/// 允许播放视频否
	/// </summary>
	/// <returns></returns>
	public static bool IsVedioAble()
	{
		// Not gated by RemoveAD or the level, so video availability is reported even when other
		// ads are removed. Android counts only a flag of 1.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					int flag = jo.CallStatic<int>("canPlayVideo");
					if (flag == 1)
						return true;
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// As with the gift check, the result is IOSAdManager.hasVideo as read after the check
			// command is sent.
			MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_VEDIO_AD_CHECK, "{\"page\":\"main\",\"entry\":\"" + "" + "\"}");
			return IOSAdManager.GetInstance().hasVideo;
		}
		
		return false;
	}
	
	//// play
	public static void PlayVedio()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("playVideo");
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_VEDIO_AD_SHOW, "{\"page\":\"main\",\"entry\":\"" + "" + "\"}");
		}
	}
	
	
	//IOS 开关
	public void PlayVedioCallBack(string s)
	{
		// Ignores s and raises Msg_VideoSuccess with a null payload, so listeners get no data from
		// the native string.
		BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_VideoSuccess", null);
	}
	
	/// <summary>
	/// 原生广告
	/// </summary>
	/// <returns></returns>
	public static bool IsNativeAble()
	{
		if (RemoveAD == 1)
			return false; 
		if (!UserData.inited){
			return false;
		}
		
		if (UserData.GetInstance().GetLatestLevel()<adLimite){
			return false;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					int flag = jo.CallStatic<int>("canPlayNativeAd");
					if (flag == 1)
						return true;
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
			string tmpParam = "{\"page\":\"" + "main" + "\",\"entry\":\"" + "" + "\"}";
			MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_NATIVE_AD_CHECK, tmpParam);
			// Returns the hasNative flag read after sending the check, as the gift and video
			// checks do.
			return IOSAdManager.GetInstance().hasNative;
		}
		
		return false;
		
	}
	
	
	
	/// <summary>
	/// Parameters are width, height, then position. Android receives them in that order as four
	/// ints, while iPhone gets them as JSON strings keyed x, y, width and height.
	/// </summary>
	public static void PlayNative(int w,int h,int x,int y)
	{
		if (RemoveAD == 1)
			return; 
		if (!UserData.inited){
			return;
		}
		
		if (UserData.GetInstance().GetLatestLevel()<adLimite){
			return;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					
					jo.CallStatic("playNativeAd",w,h,x,y);
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
			string tmpParam = "{\"page\":\"" + "main" + "\",\"entry\":\"" + "" + "\"" + ",\"x\":\"" + x +"\", \"y\":\"" + y + "\",\"width\":\"" + w + "\", \"height\":\"" + h + "\"}";
			MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_NATIVE_AD_SHOW, tmpParam);
		}
		
		
	}
	
	/// <summary>
	/// Ungated like HideBanner, so a native ad can be hidden whatever RemoveAD or the level is.
	/// </summary>
	public static void HideNative()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					
					jo.CallStatic("hideNative");
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
			string tmpParam = " " ;
			MetaUnity.invokeMeta((int)MetaUnity.META_CMD_ENUM.META_NATIVE_AD_HIDE, tmpParam);
		}
	}
	
	
	/// <summary>
	/// Always false, so ShowLoadingAD always hides the banner before showing the native ad.
	/// </summary>
	public static bool GetNativeWithBanner()
	{
		return false;
	}
	
	
	
	//bindunAd  只绑定原生广告
	public static bool GetNativeWithNgs()
	{
		return true;
	}
	
	/// <summary>
	/// Android reports true only for a hasIcon flag of 1; every other platform gets false.
	/// </summary>
	public static bool GetDevAdSwitch()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					int flag = jo.CallStatic<int>("hasIcon");
					if (flag == 1)
						return true;
				}
			}
		}
		return false;
	}
	
	public static void DecAdClick()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("iconClick");
				}
			}
		}
	}
	
	
	public static void ShowLoadingAD()
	{
		// The native ad shows only after IsNativeAble applies the gate and the platform check, and
		// PlayNative then applies the gate again.
		if (SDKManager.IsNativeAble())
		{
			if (SDKManager.GetNativeWithBanner())
			{
				ShowBanner();
			}
			else
			{
				HideBanner();
			}
			// Sizes come from screen fractions truncated to int. On a 1080 by 1920 screen this
			// gives width 599, height 1284, x 239 and y 466.
			PlayNative((int)(0.555f * Screen.width), (int)(0.669f * Screen.height), (int)(0.222f * Screen.width), (int)(0.243f * Screen.height));
		}
	}
	
	public static void ShowPopNative()
	{
		// No availability check runs first, so PlayNative's own gate is the only guard. On 1080 by
		// 1920 this gives width 933, height 576, x 73 and y 585.
		PlayNative((int)(0.864f * Screen.width), (int)(0.30f * Screen.height), (int)(0.068f * Screen.width), (int)(0.3052f * Screen.height));
	}
	
	public static void ShowWinNative()
	{
		
		// Uses the same size as the loading layout but sits nearer the top-left: on 1080 by 1920,
		// x is 56 and y is 317.
		PlayNative((int)(0.555f * Screen.width), (int)(0.669f * Screen.height), (int)(0.0526f * Screen.width), (int)(0.1653f * Screen.height));
		
	}
	
	//UMeng
	/// <summary>
	/// 进入关卡
	/// </summary>
	/// <param name="level"></param>
	public static void StartLevel(string level)
	{
		// Passes the text unchanged to the activity's matching static method on Android or to
		// CppBridge on iPhone; FinishLevel and FailLevel follow the same pattern.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("UmengStartLevel", level);
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			CppBridge.StartLevel(level);
		}
	}
	
	
	/// <summary>
	/// 完成关卡
	/// </summary>
	/// <param name="level"></param>
	public static void FinishLevel(string level)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("UmengFinishLevel", level);
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			CppBridge.FinishLevel(level);
		}
	}
	
	/// <summary>
	/// 关卡失败
	/// </summary>
	/// <param name="level"></param>
	public static void FailLevel(string level)
	{
		
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("UmengFailLevel", level);
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			CppBridge.FailLevel(level);
		}
	}
	
	/// <summary>
	/// 关卡评价
	/// </summary>
	/// <param name="l"></param>
	/// <param name="s"></param>
	public static void LevelStar(int l, int s)
	{
		// D3 pads to at least three digits, so level 7 becomes Level_007, while 1234 stays
		// Level_1234 because D3 never truncates.
		string level = String.Format("Level_{0:D3}", l);
		string star = s.ToString();
		
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					
					jo.CallStatic("LevelStar", level, star);
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			CppBridge.LevelStar(level, star);
		}
	}
	
	/// <summary>
	/// Returns null for a null dictionary and on every platform except Android. On Android it
	/// copies each pair into a new java.util.HashMap through put, and the caller holds the returned
	/// Java object.
	/// </summary>
	public static AndroidJavaObject dicToMap(Dictionary<string, string> dictionary)
	{
		if (dictionary == null)
		{
			return null;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaObject hashMap = new AndroidJavaObject("java.util.HashMap");
			foreach (KeyValuePair<string, string> kv in dictionary)
			{
				hashMap.Call<string>("put", kv.Key, kv.Value);
			}
			return hashMap;
		}
		return null;
	}
	
	public static void RecordEvent(string key, int count)
	{
	}
	
	public static void RecordEvent(string key, Dictionary<string, string> dic, int count)
	{
    }
    
    /// <summary>
    /// Wraps the scene name in a one-entry dictionary under the key name and records it with a
    /// count of 1; ExitScene does the same under ExitScene.
    /// </summary>
    public static void EnterScene(string name) {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["name"] = name;
        RecordEvent("EnterScene", dic, 1);
    }
    
    public static void ExitScene(string name) {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["name"] = name;
        RecordEvent("ExitScene", dic, 1);
    }
    
    public static void StartLevel(int level)
    {
        // Builds the text with a space, so 12 becomes Level 12, unlike the Level_012 form from
        // LevelStar. The same text goes both to the native report and to RecordEvent under the key
        // level.
        string clevel = "Level " + level;
        StartLevel(clevel);
        
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["level"] = clevel;
        RecordEvent("StartLevel", dic, 1);
    }
    
    public static void FinishLevel(int level)
    {
        string clevel = "Level " + level;
        FinishLevel(clevel);
        
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["level"] = clevel;
        RecordEvent("FinishLevel", dic, 1);
    }
    
    public static void FailLevel(int level)
    {
        string clevel = "Level " + level;
        FailLevel(clevel);
        
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["level"] = clevel;
        RecordEvent("FailLevel", dic, 1);
    }
    
    public static void RecordStar(int star) {
        // Records the star count as a decimal string under the key star, with no level attached.
        string cstar = star.ToString();
        
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["star"] = cstar;
        RecordEvent("Star", dic, 1);
    }

}
