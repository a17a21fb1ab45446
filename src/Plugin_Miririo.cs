/*
 * Bridges the Unity game to an Android activity object and to the Umeng analytics library. At
 * wake-up it fetches the activity's singleton into the static _plugin, records a signature string
 * and a carrier key, starts analytics for the current channel, then tells Server_Miririo to begin.
 * Update polls Server_Miririo's progress and the splash flag to run a one-time security check and
 * the carrier, channel and ad setup. Purchase, ad, share and login requests go to Java through
 * _plugin.Call, while the result methods turn string codes into static flags and UI text that
 * other classes read. Redeem codes are posted to a web endpoint by a coroutine whose outcome lands
 * in OneExchange or OnceFailed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using SimpleJSON;
using System.Xml.Serialization;


/// <summary>
/// Nearly all state is held in static fields, so it is shared across any instances and outlives
/// scene changes; the instance methods still need a live component in the scene to run coroutines
/// and receive calls.
/// </summary>
public class Plugin_Miririo : MonoBehaviour
{

	/// <summary>
	/// Java activity object obtained in GetAndroidInstance; every bridge call goes through it, so
	/// Awake must have set it before Buy, Exit, the Init methods or any show method runs.
	/// </summary>
	public static AndroidJavaObject _plugin;
	public static Plugin_Miririo pInstance = null;

	public static string channel = "0";
	public static string spread = "0";
	public static string startstate = "0";
	public static string ad = "0";

	public static string show_cp_value = string.Empty;
	public static string show_tt_value = string.Empty;
	public static string show_wt_value = string.Empty;
	public static string show_ts_value = string.Empty;
	public static string PidKey = string.Empty;
	public static string strProductId = string.Empty;
	/// <summary>
	/// Per-carrier product codes written by Buy; SimKey then copies one of them into strProductId.
	/// </summary>
	public static string ydpid = string.Empty;
	/// <summary>
	/// Name of the item currently being bought, set by Buy and read back by BuySuccess and BuyFail;
	/// a second Buy before the first result arrives replaces it.
	/// </summary>
	public static string WorkingPid = string.Empty;
	public static string ltpid = string.Empty;
	public static string dxpid = string.Empty;
	public static string channelpid = string.Empty;
	public static string desc = string.Empty;
	public static string price = string.Empty;
	public static float pricefloat = 0;
	public static int testint = 0;
	public static ArrayList Ktplaylist = new ArrayList();
	public static string TotalLeader = "暂无数据，请连接网络";
	public static string CoinLeader = "暂无数据，请连接网络";
	public static string ScoreLeader = "暂无数据，请连接网络";
	public static string AcivLeader = "暂未开放,即将到来";
	public static int totalstars = 0;
	public static int totaltires = 0;
	public static int totalpoints = 0;
	public static bool KtLogin = false;
	public static string savemytotalinfo = "   暂无数据";
	public static string savemycoininfo = "   暂无数据";
	public static string savemyscoreinfo = "   暂无数据";
	public static string savemyachiinfo = "   暂无数据";
	public static int costRMB = 0;
	public static bool isAddChar = true;
	public static bool isSigned = false;
	public static string yz = string.Empty;
	public static string fix = string.Empty;
	/// <summary>
	/// Set only in GameInit, and true only when the stored security value matches SaveAppMD5 and
	/// both switches are on.
	/// </summary>
	public static bool MD5March = false;
	/// <summary>
	/// Guards GameInit so it runs once, on the first frame where the server progress is 100.
	/// </summary>
	public static bool isFirstSetting = true;
	/// <summary>
	/// These outcome flags are only ever set to true in this class; clearing them is left to
	/// whoever reads them.
	/// </summary>
	public static bool OnceSuccessful = false;
	public static bool OnceFailed = false;
	public static bool OneExchange = false;
	public static string SaveAppMD5 = string.Empty;
	/// <summary>
	/// Carrier selector read by Buy: "2" picks ltpid, "3" picks dxpid, and "1" or anything else
	/// picks ydpid; AndroidFunction sets it to "1".
	/// </summary>
	public static string SimKey = string.Empty;
	/// <summary>
	/// Prefix for per-item PlayerPrefs keys; for example "PID1" leads Buy to read "PID1paycode",
	/// "PID1pricefloat" and "PID1des".
	/// </summary>
	public static string pidcount = string.Empty;
	public static string userid = string.Empty;
	/// <summary>
	/// When another class sets this, the next Update clears it and calls InitAd once.
	/// </summary>
	public static bool isadneed = false;
	/// <summary>
	/// ADPostion starts, and ADType ends, the labels of the "AD" analytics events below.
	/// </summary>
	public static string ADPostion = string.Empty;
	public static string ADType = string.Empty;
	/// <summary>
	/// ShowFailed shows its no-more-ads message only while this is 3.
	/// </summary>
	public static int curentevent = -1;
	/// <summary>
	/// Set by TencentResult; at most one of the two is true after a successful login, and
	/// TencentLoginOut clears both.
	/// </summary>
	public static bool iswechatlogin = false;
	public static bool isQQlogin = false;

	/// <summary>
	/// Set by TencentResult codes "5" and "6" before the Java side is asked to show its
	/// different-login prompt.
	/// </summary>
	public static bool isdiffwechatlogin = false;
	public static bool isdiffQQlogin = false;

	public Plugin_Miririo ()
	{
	}
	
	/// <summary>
	/// Lazily finds the component in the scene and caches it; returns null if there is none, since
	/// Awake never assigns pInstance.
	/// </summary>
	public static Plugin_Miririo Instance {
		get {
			if (pInstance == null) {
				pInstance = FindObjectOfType(typeof(Plugin_Miririo)) as Plugin_Miririo;			
			}
			return pInstance;
		}
	}

	/// <summary>
	/// Values are 0, 1 and 2; LoadPid compares the server's reward_type only against coin (0).
	/// </summary>
	private enum TypeOfCode{
		coin,
		tools,
		dimand
	}
	
	/// <summary>
	/// Order matters: _plugin must exist before anything calls Java, AndroidFunction must set
	/// SimKey before any Buy, and ServerStart then lets Server_Miririo begin its work.
	/// </summary>
	void Awake ()
	{
		GetAndroidInstance ();		
		AndroidFunction ();
		ServerStart ();
	}
	
	//Init setting,when Server is over
	void Update()
	{
		// Runs GameInit once; isFirstSetting stays false afterwards, so a later progress reset and
		// return to 100 does not run it again.
		if (Server_Miririo.ServerProgress == 100 && isFirstSetting) {
			isFirstSetting=false;
			GameInit ();
		}

		// Carrier and channel setup happen once for each finished splash, because the flag is
		// cleared here, and only after the server has reached 100.
		if (SplashScreenManager.isspalshfinished && Server_Miririo.ServerProgress == 100) {
			SplashScreenManager.isspalshfinished=false;
			InitCarriers (Server_Miririo.isSDKNeed, Server_Miririo.SDKKey, Server_Miririo.SDKValue);
			// Carriers use Server_Miririo's live values while the channel uses copies stored in
			// PlayerPrefs.
			InitChannel (PlayerPrefs.GetString("isSDKNeed"), PlayerPrefs.GetString("SDKKey"), PlayerPrefs.GetString("SDKValue"));
		}

		if (isadneed) {
			isadneed=false;
			InitAd(Server_Miririo.Ad_palfrom);
		}
	}
	
	public void GetAndroidInstance ()
	{		
		// The Java class is released once its static getInstance has returned the activity object.
		AndroidJavaClass ajc = new AndroidJavaClass ("com.dalbetra.game.MainActivity");
		_plugin = ajc.CallStatic<AndroidJavaObject> ("getInstance");
		ajc.Dispose ();
	}
	
	public void AndroidFunction ()
	{
		SetSignedKey ("YOUR_APP_SIGNATURE_HEX");
		SetKey("1");
		// Passes the current channel straight back into CurrentChannel and starts analytics with
		// it.
		GetAppKind(Server_Miririo.Instance.CurrentChannel);
	}

	private void SetSignedKey(string key){

		SaveAppMD5 = key;
	}

	private void SetKey(string carrierskey){

		SimKey = carrierskey;
	}
	
	private void GetAppKind(string channel_get)
	{
		Server_Miririo.Instance.CurrentChannel = channel_get;
		// Starts Umeng analytics with a fixed app key and the channel as its channel id.
		StartWithAppKeyAndChannelId ("YOUR_UMENG_APPKEY", channel_get);		
	}
	
	public void ServerStart ()
	{
		// Only raises a flag; Server_Miririo does the actual work and reports through
		// ServerProgress.
		Server_Miririo.IsServerGoing = true;
	}
	
	public void Exit (bool isChannelPid)
    {
        // Unless the stored "IsSDKChannel" is "1", the caller's request for the channel exit path
        // is overridden to false.
        if (PlayerPrefs.GetString("IsSDKChannel") != "1")
        {
            isChannelPid = false;
        }
	    _plugin.Call ("ExitGame", isChannelPid);
	    
    }

	/// <summary>
	/// channellock is only logged here; the key and value go to Java whatever it holds.
	/// </summary>
	public static void InitCarriers(string channellock, string channelkey, string channelvalue){
		
		print ("InitCarriers_plugin ->" 
		       +"channellock=" + channellock);
				
		_plugin.Call ("InitCarriers", channelkey, channelvalue);
	}

	


	public static void InitChannel(string channellock, string channelkey, string channelvalue){
		// Channel setup runs only for a lock of "true" or "1", and is skipped for the "wxgame"
		// channel.
		if (channellock == "true" || channellock == "1") {

			if(Server_Miririo.Instance.CurrentChannel != "wxgame"){
			print ("InitChannel_plugin ->" 
			       + "channellock=" + channellock);
			_plugin.Call ("InitChannel", channelkey, channelvalue);
			}
			
		}
	}

	public static void InitAd(string platform){

		print("InitAd=" + platform);

		// Asks the Java side to set up ads for the platform name received from Server_Miririo.
		_plugin.Call("InitAd", platform);
	
	}

	public bool isCarrierNeed(string channelname)
	{
		

		// Only "xm" reports no carrier; every other name, including empty, returns true.
		switch (channelname) {
			case "xm":
				return false;			
			default:
				return true;
	  
		}
	}

	public void PrintLocal(string msg)
	{
		// Logging is controlled by Server_Miririo's LogShow switch.
		if (Server_Miririo.Instance.LogShow) {
			print (msg);
		}
		
	}
	
	/// <summary>
	/// Builds a comma-joined product string from the item name, the carrier and stored SDK codes,
	/// then asks Java to buy it. For "棒 球" with SimKey "1" and isSDKNeed "1" the string is "011,"
	/// plus PID1paycode, plus "," and SDKPay.
	/// </summary>
	public void Buy(string SavePid, bool isChannelPid)
    {
        // Same rule as Exit: the channel payment path is allowed only when "IsSDKChannel" is "1".
        if (PlayerPrefs.GetString("IsSDKChannel") != "1")
        {
            isChannelPid = false;
        }
        WorkingPid = SavePid;
        // The item name picks the carrier codes, description, price and PlayerPrefs prefix; an
        // unknown name matches no case and leaves the values from the previous call in place.
        switch (SavePid) {
		case "棒 球":

			ydpid="011";
			ltpid="012";
			dxpid="TOOL12";
			desc="棒球";
			pricefloat=1.0f;
			pidcount="PID1";
			break;
		case "网 球":
			ydpid="012";
			ltpid="016";
			dxpid="TOOL16";
			desc="网球";
			pricefloat=1.0f;
			pidcount="PID2";
			break;
		case "排 球":
			ydpid="013";
			ltpid="014";
			dxpid="TOOL14";
			desc="排球";
			pricefloat=1.0f;
			pidcount="PID3";
			break;
		case "足 球":
			ydpid="014";
			ltpid="017";
			dxpid="TOOL17";
			desc="足球";
			pricefloat=1.0f;
			pidcount="PID4";
			break;
		case "台 球":
			ydpid="015";
			ltpid="018";
			dxpid="TOOL18";
			desc="台球";
			pricefloat=1.0f;
			pidcount="PID5";
			break;
		case "保 龄 球":
			ydpid="006";
			ltpid="006";
			dxpid="TOOL6";
			desc="保龄球";
			pricefloat=1.0f;
			pidcount="PID6";
			break;
		case "篮 球":
			ydpid="007";
			ltpid="007";
			dxpid="TOOL7";
			desc="篮球";
			pricefloat=1.0f;
			pidcount="PID7";
			break;
		case "巨 石":
			ydpid="008";
			ltpid="008";
			dxpid="TOOL8";
			desc="巨石";
			pricefloat=1.0f;
			pidcount="PID8";
			break;
		case "太 阳":
 			ydpid="011";
			ltpid="012";
			dxpid="TOOL12";
			desc="太阳";
			pricefloat=1.0f;
			pidcount="PID9";
			break;
		case "坚 果":
			ydpid="012";
			ltpid="016";
			dxpid="TOOL16";
			desc="坚果";
			pricefloat=1.0f;
			pidcount="PID10";
			break;
		case "木 莓 球":
			ydpid="013";
			ltpid="014";
			dxpid="TOOL14";
			desc="木莓球";
			pricefloat=1.0f;
			pidcount="PID11";
			break;
		case "蓝 莓 球":
			ydpid="014";
			ltpid="017";
			dxpid="TOOL17";
			desc="蓝莓球";
			pricefloat=1.0f;
			pidcount="PID12";
			break;
		case "炸 弹 球":
			ydpid="015";
			ltpid="018";
			dxpid="TOOL18";
			desc="炸弹球";
			pricefloat=1.0f;
			pidcount="PID13";
			break;
		case "舞 会 球":
			ydpid="006";
			ltpid="006";
			dxpid="TOOL6";
			desc="舞会球";
			pricefloat=1.0f;
			pidcount="PID14";
			break;
		case "西 瓜 球":
			ydpid="007";
			ltpid="007";
			dxpid="TOOL7";
			desc="西瓜球";
			pricefloat=1.0f;
			pidcount="PID15";
			break;
		case "芒 果 球":
			ydpid="008";
			ltpid="008";
			dxpid="TOOL8";
			desc="芒果球";
			pricefloat=1.0f;
			pidcount="PID16";
			break;
		case "柠 檬 球":
			ydpid="011";
			ltpid="012";
			dxpid="TOOL12";
			desc="柠檬球";
			pricefloat=1.0f;
			pidcount="PID17";
			break;
		case "苹 果 球":
			ydpid="012";
			ltpid="016";
			dxpid="TOOL16";
			desc="苹果球";
			pricefloat=1.0f;
			pidcount="PID18";
			break;
		case "甜 橙 球":
			ydpid="013";
			ltpid="014";
			dxpid="TOOL14";
			desc="甜橙球";
			pricefloat=1.0f;
			pidcount="PID19";
			break;
		case "草 莓 球":
			ydpid="014";
			ltpid="017";
			dxpid="TOOL17";
			desc="草莓球";
			pricefloat=1.0f;
			pidcount="PID20";
			break;
		case "番 茄 球":
			ydpid="015";
			ltpid="018";
			dxpid="TOOL18";
			desc="番茄球";
			pricefloat=1.0f;
			pidcount="PID21";
			break;
		case "地 球":
			ydpid="006";
			ltpid="006";
			dxpid="TOOL6";
			desc="地球";
			pricefloat=6.0f;
			pidcount="PID22";
			break;
		case "糖 仁 球":
			ydpid="007";
			ltpid="007";
			dxpid="TOOL7";
			desc="糖仁球";
			pricefloat=6.0f;
			pidcount="PID23";
			break;
		case "魔 法 球":
			ydpid="008";
			ltpid="008";
			dxpid="TOOL8";
			desc="魔法球";
			pricefloat=6.0f;
			pidcount="PID24";
			break;
		}
		switch (SimKey) {
		case "1":
			strProductId=ydpid;
			break;
		case "2":
			strProductId=ltpid;
			break;
		case "3":
			strProductId=dxpid;
			break;
		default:
			strProductId=ydpid;
			break;
		}

		PrintLocal (PlayerPrefs.GetString ("isSDKNeed"));
		// With the SDK on, the stored paycode is appended and the stored price and description
		// replace the table values; Single.Parse throws if the stored price is missing or not a
		// number.
		if (PlayerPrefs.GetString ("isSDKNeed") == "1") {
			strProductId = strProductId + "," + PlayerPrefs.GetString(pidcount + "paycode");
			pricefloat = Single.Parse(PlayerPrefs.GetString(pidcount + "pricefloat"));
			desc = PlayerPrefs.GetString(pidcount + "des");
		}
		// The SDKPay value is always appended last, even when it is empty.
		strProductId = strProductId + "," + PlayerPrefs.GetString ("SDKPay");
		_plugin.Call("purchaseProduct",strProductId,desc,pricefloat,isChannelPid);

	}

	/// <summary>
	/// The string argument is ignored; WorkingPid alone decides the message, and each known item
	/// sets OnceSuccessful and calls IAPpay's GetCharacter.
	/// </summary>
	void BuySuccess(string none){
		Debug.Log ("buybuybuybuy");
		// An unknown WorkingPid matches no case, so nothing is set and no character is granted.
		switch (WorkingPid) {
		case "棒 球":
			DebugCanvas.resultstring="成功购买棒球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "网 球":
			DebugCanvas.resultstring="成功购买网球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "排 球":
			DebugCanvas.resultstring="成功购买排球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "足 球":
			DebugCanvas.resultstring="成功购买足球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "台 球":
			DebugCanvas.resultstring="成功购买台球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "保 龄 球":
			DebugCanvas.resultstring="成功购买保龄球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "篮 球":
			DebugCanvas.resultstring="成功购买篮球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "巨 石":
			DebugCanvas.resultstring="成功购买巨石";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "太 阳":
			DebugCanvas.resultstring="成功购买太阳";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "坚 果":
			DebugCanvas.resultstring="成功购买坚果";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "木 莓 球":
			DebugCanvas.resultstring="成功购买木莓球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "蓝 莓 球":
			DebugCanvas.resultstring="成功购买蓝莓球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "炸 弹 球":
			DebugCanvas.resultstring="成功购买炸弹球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "舞 会 球":
			DebugCanvas.resultstring="成功购买舞会球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "西 瓜 球":
			DebugCanvas.resultstring="成功购买西瓜球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "芒 果 球":
			DebugCanvas.resultstring="成功购买芒果球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "柠 檬 球":
			DebugCanvas.resultstring="成功购买柠檬球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "苹 果 球":
			DebugCanvas.resultstring="成功购买苹果球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "甜 橙 球":
			DebugCanvas.resultstring="成功购买甜橙球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "草 莓 球":
			DebugCanvas.resultstring="成功购买草莓球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "番 茄 球":
			DebugCanvas.resultstring="成功购买番茄球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "地 球":
			DebugCanvas.resultstring="成功购买地球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "糖 仁 球":
			DebugCanvas.resultstring="成功购买糖仁球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		case "魔 法 球":
			DebugCanvas.resultstring="成功购买魔法球";
			OnceSuccessful=true;
			IAPpay.iPay.GetCharacter();
			break;
		}
	}

	/// <summary>
	/// Only sets the debug result text for the current item; no flag changes and nothing is taken
	/// back.
	/// </summary>
	void BuyFail(string none){
		switch (WorkingPid) {
		case "棒 球":
			DebugCanvas.resultstring="失败购买棒球";
			break;
		case "网 球":
			DebugCanvas.resultstring="失败购买网球";
			break;
		case "排 球":
			DebugCanvas.resultstring="失败购买排球";
			break;
		case "足 球":
			DebugCanvas.resultstring="失败购买足球";
			break;
		case "台 球":
			DebugCanvas.resultstring="失败购买台球";
			break;
		case "保 龄 球":
			DebugCanvas.resultstring="失败购买保龄球";
			break;
		case "篮 球":
			DebugCanvas.resultstring="失败购买篮球";
			break;
		case "巨 石":
			DebugCanvas.resultstring="失败购买巨石";
			break;
		case "太 阳":
			DebugCanvas.resultstring="失败购买太阳";
			break;
		case "坚 果":
			DebugCanvas.resultstring="失败购买坚果";
			break;
		case "木 莓 球":
			DebugCanvas.resultstring="失败购买木莓球";
			break;
		case "蓝 莓 球":
			DebugCanvas.resultstring="失败购买蓝莓球";
			break;
		case "炸 弹 球":
			DebugCanvas.resultstring="失败购买炸弹球";
			break;
		case "舞 会 球":
			DebugCanvas.resultstring="失败购买舞会球";
			break;
		case "西 瓜 球":
			DebugCanvas.resultstring="失败购买西瓜球";
			break;
		case "芒 果 球":
			DebugCanvas.resultstring="失败购买芒果球";
			break;
		case "柠 檬 球":
			DebugCanvas.resultstring="失败购买柠檬球";
			break;
		case "苹 果 球":
			DebugCanvas.resultstring="失败购买苹果球";
			break;
		case "甜 橙 球":
			DebugCanvas.resultstring="失败购买甜橙球";
			break;
		case "草 莓 球":
			DebugCanvas.resultstring="失败购买草莓球";
			break;
		case "番 茄 球":
			DebugCanvas.resultstring="失败购买番茄球";
			break;
		case "地 球":
			DebugCanvas.resultstring="失败购买地球";
			break;
		case "糖 仁 球":
			DebugCanvas.resultstring="失败购买糖仁球";
			break;
		case "魔 法 球":
			DebugCanvas.resultstring="失败购买魔法球";
			break;
		}
	}

	void Gift(string code){
	}
	
	public static void Exchange ()
	{
		// Asks the Java side to run its own exchange flow.
		_plugin.Call ("Exchange");

	}

	public void ExchangeString(string pid){
		// Runs through StartCoroutine, so this component must be active in the scene.
		StartCoroutine (LoadPid (pid));
	}

	private IEnumerator LoadPid(string code)
	{
		string url = Server_Miririo.Instance.exchange;
		// Reset to "-1" first so that a failed request or a non-zero errorcode cannot match coin
		// (0) in the check below.
		Server_Miririo.reward_type = "-1";
		WWWForm form = new WWWForm();
		// Sends the stored game access name, a fixed token and the user's code as form fields.
		form.AddField("appid",PlayerPrefs.GetString("GameAccessNameBuff"));
		form.AddField("accesstoken","YOUR_ACCESS_TOKEN");
		form.AddField("code",code);
		WWW getData = new WWW(url, form);
		
		yield return getData;
		// On a network error only OnceFailed is raised; execution still reaches the reward check,
		// which also finds "-1" and sets OnceFailed.
		if (getData.error != null) {
			OnceFailed = true;
		} else {
			JSONNode N = JSON.Parse (getData.text);
			string errorcodeString = N ["errorcode"].Value;
			// An errorcode of "0" means the reward fields are valid; any other value waits one
			// frame and then falls through with reward_type still "-1".
			if (errorcodeString == "0") {
				Server_Miririo.reward_type = N["reward_type"].Value;
				Server_Miririo.reward_num = N["reward_num"].Value;
				PrintLocal("Server_Miririo.reward_type=" + Server_Miririo.reward_type
				           + " Server_Miririo.reward_num=" + Server_Miririo.reward_num);
				 
			} else {
				yield return null;
			} 
		}
		// Only a coin reward sets OneExchange; for example reward_type "1" sets OnceFailed
		// instead. int.Parse throws if the server sent a non-numeric type.
		if(int.Parse(Server_Miririo.reward_type) == (int)TypeOfCode.coin)
		{
			print ("TypeOfCode.coin=" + (int)TypeOfCode.coin
			       +" Server_Miririo.reward_type =" + Server_Miririo.reward_type );
			OneExchange = true;
		}
		else{
			OnceFailed = true;
		}
	}
	
	/// <summary>
	/// This the method of Unity to Java by sending a message.
	/// </summary>
	/// <param name="unitynews">Msg.</param>
	public static void Message (string unitynews)
	{
		_plugin.Call ("Message", unitynews);
	}
	
	public void GameInit(){
		// The match needs the stored security value to equal SaveAppMD5 and both the global and
		// the channel-specific switches to equal "1"; if either switch is not "1" the result is
		// false.
		if (PlayerPrefs.GetString ("SecurityBuff") == SaveAppMD5) {
			MD5March=true;
		}
		if (PlayerPrefs.GetString ("Md5SwtichBuff") != "1" || PlayerPrefs.GetString (Server_Miririo.Instance.CurrentChannel + "Md5Swtich") != "1") {
			MD5March = false;
		}
		PrintLocal ("[Security]->"+MD5March);
	}

	public void ShowAd(int eventcode){

	}

	public void  show_insert ()
	{
		_plugin.Call ("show_insert");
	}

	public void  show_banner ()
	{
		_plugin.Call ("show_banner");
	}

	public void show_push(){
		_plugin.Call ("show_push");
	}

	public void show_out(){
		_plugin.Call ("show_out");
	}
	
	public void show_video(){
		_plugin.Call ("show_video");
	}

	/// <summary>
	/// Returns "0" whatever the event code, so every reward message built from it shows "0".
	/// </summary>
	public string RewardAd(int eventcode){
	
		return "0";
	}

	public void Reshow_insert(string url){
		// Passes the URL to Announcement and logs the reshow under the current ad position.
		Announcement.Instance.ReShow (url);
		Event("AD", ADPostion + "_Reshow_insert");
		
	}

	public void UploadClick(){
		Event("AD", ADPostion + "_UploadClick");
		// Logs the click before telling the Java side about it.
		_plugin.Call ("uploadclick");
	}
	

	public void ShowFailed(){
		print ("ShowFailed->false");
		Event("AD", ADPostion + "_ShowFailed_" + ADType);
		// Only event 3 gets a user message; every failure is still logged with its position and
		// type.
		if (curentevent == 3) {
			Message("今天没有广告了，请明天再试");		
		}
	}
	
	/// <summary>
	/// Reports the reward to the user, raises OneExchange and stores the reward amount for
	/// Server_Miririo in the same way a coin exchange does.
	/// </summary>
	public void InstallAPPFinished(){
		print("InstallAPPFinished=" + RewardAd(3));
		Message("安装成功，奖励" + RewardAd(3) + "金币");
		Event("AD", ADPostion + "_InstallAPPFinished_" + ADType);
		OneExchange=true;
		Server_Miririo.reward_num=RewardAd(3);
	}
	
	public void OpenAPPFinished(){
		Event("AD", ADPostion + "_OpenAPPFinished_" + ADType);
	
	}
	
	
	
	public void SharePNG(string imagePath,bool istimeline){
		// istimeline is passed through to Java with the image path.
		_plugin.Call("SharePicture" , imagePath,istimeline);
	}
	
	public void ShareResult(string result){
		// Result "0" is only logged; "1" to "3" are logged and also sent as "Share" events, and
		// any other code is ignored.
		switch(result)
		{
		case "0":
			print ("ShareResult->OK");
			
			break;
		case "1":
			print ("ShareResult->CANCEL");
			Event("Share", "CANCEL");
			break;
		case "2":
			print ("ShareResult->DENIED");
			Event("Share", "DENIED");
			break;
		case "3":
			print ("ShareResult->UNKNOW");
			Event("Share", "UNKNOW");
			break;
		}
		
	}

	public void TencentLogin(int kind){
		Debug.Log ("TencentLogin");
		_plugin.Call ("TencentLogin", kind);
	}

	public void TencentLoginOut(){
		// Zeroing ServerProgress stops Update's carrier setup until the server reports 100 again.
		Server_Miririo.ServerProgress = 0;
		DebugCanvas.tencentbuttonlock = true;
		isQQlogin = false;
		iswechatlogin = false;
		_plugin.Call ("TencentLoginOut");
	}

	public void TencentResult(string result){
		// These UI flags are reset for every result code, including unknown ones, before the
		// switch runs.
		DebugCanvas.isbuttonpress = false;
		DebugCanvas.tencentbuttonlock = true;
		DebugCanvas.isshowdiff = false;

		switch(result)
		{
			case "0":
				print ("TencentResult->Failed");
				break;
			case "1":
				print ("TencentResult->QQ Login Successful");
				// A successful login sets one platform flag and clears the other, then continues
				// into the game via DebugCanvas.
				isQQlogin=true;
				iswechatlogin=false;
				DebugCanvas.dc.TouchToStart();
				break;
			case "2":
				print ("TencentResult->WeChat Login Successful");
				isQQlogin=false;
				iswechatlogin=true;
				DebugCanvas.dc.TouchToStart();
				break;
			case "3":
				print ("TencentResult->LoginOut Successful");
				break;
			case "4":
				print ("TencentResult->LoginOut Successful");
				break;

			// Codes "5" and "6" mark which other platform the user should switch to and ask Java
			// to show the prompt; "7" clears both marks.
			case "5":
				print ("TencentResult->QQ->Login Wechat");
				isdiffwechatlogin=true;
				isdiffQQlogin=false;
				Plugin_Miririo.Instance.showDiffLogin();
				break;
			case "6":
				print ("TencentResult->Wechat->Login QQ");
				isdiffwechatlogin=false;
				isdiffQQlogin=true;
				Plugin_Miririo.Instance.showDiffLogin();
				break;
			case "7":
				print ("TencentResult->Diff login");
				isdiffwechatlogin=false;
				isdiffQQlogin=false;
				break;

		}
		
	}


	public void TencentAcount(string id){
		print ("Plugin_Miririo.isQQlogin=" + isQQlogin + " Plugin_Miririo.iswechatlogin=" + iswechatlogin);
		print ("Plugin_Miririo.isdiffQQlogin=" + isdiffQQlogin + " Plugin_Miririo.isdiffwechatlogin=" + isdiffwechatlogin);
		print ("id=" + id);

		// Keeps the id both in memory and in PlayerPrefs under "TencentUserID", so it is still
		// there after a restart.
		userid = id;
		PlayerPrefs.SetString("TencentUserID",userid);


	}

	public void showDiffLogin(){
		_plugin.Call ("showDiffLogin");
	}

	public void showMessageDialog(){
		_plugin.Call ("showMessageDialog");

	}
	
	public void Isbuttonpress(string s){
		// The argument is ignored; this only releases the DebugCanvas button lock.
		DebugCanvas.isbuttonpress = false;
	}

	/// <summary>
	/// Clears the stored vcoter, marks the splash to show, logs out, then reloads scene 0 without
	/// blocking the frame.
	/// </summary>
	public void PayNeedLogin(){
		UserInfo.vcoter = string.Empty;
		ResultScript.splash = true;
		TencentLoginOut ();
		Application.LoadLevelAsync (0);
	}


	/// <summary>
	/// Starts the with app key and channel identifier.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="channel">Channel.</param>
	public static void StartWithAppKeyAndChannelId(string id,string channel)
	{
		Umeng.Analytics.StartWithAppKeyAndChannelId (id, channel);
	}

	/// <summary>
	/// Event the specified eventId.
	/// </summary>
	/// <param name="eventId">Event identifier.</param>
	/// <param name="label">Label.</param>
	public static void Event (string eventId, string label, string price)
	{
		
		// Sends a single-entry map whose key is the label and whose value is the price.
		Dictionary<string,string> dic = new Dictionary<string,string> ();
		dic [label] = price;
		Umeng.Analytics.Event (eventId, dic);
	}

	/// <summary>
	/// Event the specified eventId and label.
	/// </summary>
	/// <param name="eventId">Event identifier.</param>
	/// <param name="label">Label.</param>
	public static void Event (string eventId, string label)
	{
		Umeng.Analytics.Event (eventId, label);
	}
	
	/// <summary>
	/// Starts the level.
	/// </summary>
	/// <param name="level">Level.</param>
	public static void StartLevel (string level)
	{
		Umeng.Analytics.StartLevel (level);
	}
	
	/// <summary>
	/// Finishs the level.
	/// </summary>
	/// <param name="level">Level.</param>
	public static void FinishLevel (string level)
	{
		Umeng.Analytics.FinishLevel (level);
	}

	
	/// <summary>
	/// Faills the level.
	/// </summary>
	/// <param name="level">Level.</param>
	public static void FailLevel (string level)
	{
		Umeng.Analytics.FailLevel (level);
	}
	
	/// <summary>
	/// Event the specified eventId.
	/// </summary>
	/// <param name="eventId">Event identifier.</param>
	public static void Event (string eventId)
	{
		Umeng.Analytics.Event (eventId);
	}
	

	
	public void NotPay(string s){
		// The argument is ignored; the decline is handled by IAPpay.
		IAPpay.iPay.Not ();
	}
	

	/// <summary>
	/// Shows the yi.
	/// </summary>
	/// <param name="s">S.</param>
	public void ShowYi(string s){
		yz = s;
	}



	/// <summary>
	/// Ifs the fix.
	/// </summary>
	/// <param name="s">S.</param>
	public void IfFix(string s){
		fix = s;
	}



}
