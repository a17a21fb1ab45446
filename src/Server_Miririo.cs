/*
 * Downloads startup configuration from a remote server in stages, caches it in PlayerPrefs and
 * image files, and also handles score uploads and gift-code redemption. Update waits for
 * IsServerGoing, a channel name and two values from Plugin_Miririo, then runs LoadXml once.
 * LoadXml calls IsReloadNeed first to read the access switches, then the local chain:
 * LoadLocalAccess caches the settings text in GameLocalSetting and decides ReloadresouceNeed, and
 * LoadAllPNG, LoadSDKSetting, LoadChannelSetting and LoadAllPlayerPrefs each check that flag
 * before doing any work. Progress and failures are reported through static fields such as
 * ServerProgress, IsOnline, LoadFailed and LoadFailedWord.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Net.NetworkInformation;
using SimpleJSON;
using UnityEngine.UI;
using System.Collections.Generic;
using Project.Net;

public class Server_Miririo : MonoBehaviour
{
	/// <summary>
	/// When true, LoadXml sends no request and only clears IsOnline.
	/// </summary>
	public bool OffLineMode;//离线模式
	/// <summary>
	/// Can be set in the inspector to force a reload; LoadLocalAccess also sets it when the server
	/// UpdateCode changes, and every later loading step is skipped while it is false.
	/// </summary>
	public bool ReloadresouceNeed;//强制重新加载
	public bool LogShow;//输出日志
	/// <summary>
	/// Rank, Parcent and Ret are filled only by UploadSorceToServerWeb from the web response.
	/// </summary>
	public static int Rank;//排名
	public static int Parcent;//排名百分比
	public static string Ret;//上传成绩的返回值
	public JFSocket mJFsocket;
	private static Server_Miririo sInstance;
	/// <summary>
	/// Looks up the scene's Server_Miririo with FindObjectOfType on first access and caches it;
	/// while no instance exists it returns null and searches again on each call.
	/// </summary>
	public static Server_Miririo Instance
	{
		get
		{	
			if(sInstance==null)
			{
				sInstance = FindObjectOfType<Server_Miririo>(); 
			}
			return sInstance;
		}
	}

	/// <summary>
	/// Base path; the JSON file names and the SDKSetting and ChannelSetting subfolders are appended
	/// to it.
	/// </summary>
	public string serverlocal="http://203.0.113.10/setting/giveitup2";//服务器
	public string time="http://203.0.113.10/datetime.php";//时间

	public string exchange="http://203.0.113.10//op/index.php/Api/Excode/verify";

	public string UpLoadSocreWeb="http://192.168.1.8/demo.cgi?";//上传成绩

	/// <summary>
	/// Selects the top-level section of every server JSON, so lookups such as
	/// N[Version]["UpdateCode"] read only this build's entries.
	/// </summary>
	public string Version=string.Empty;//每个版本的key值
	public string CurrentChannel=string.Empty;//渠道名字切线格式必须在 ReadMe.txt中展示
	public static ArrayList Pid_List=new ArrayList();
	public static ArrayList Pricefloat_List=new ArrayList();
	public static ArrayList Des_List=new ArrayList();
	public static string isUpdataNotice=string.Empty;//提示客户更新
	/// <summary>
	/// Holds the settings JSON text so LoadAllPNG and LoadAllPlayerPrefs can parse it again without
	/// another request; empty until LoadLocalAccess succeeds.
	/// </summary>
	private static string GameLocalSetting=string.Empty;
	public static string Security=string.Empty;//安全模式
	public static string Md5Swtich=string.Empty;//MD5开关
	public static string GameAccessName=string.Empty;//客户端唯一标识
	public static string GameAccessID=string.Empty;//客户端唯一标识
	public static string isSDKNeed=string.Empty;//是否使用SDK
	public static string SDKKey=string.Empty;//SDK支付Key
	public static string SDKValue=string.Empty;//SDK支付Value
	/// <summary>
	/// Both switches are filled by IsReloadNeed; only the value "1" enables a branch in LoadXml.
	/// </summary>
	private string isWebAccess=string.Empty;//web更新开关 //0关闭1开启
	private string isLocalAccess=string.Empty;//本地更新开关
	public static string LoadFailedWord=string.Empty;//加载服务器失败
	/// <summary>
	/// Example with both switches on and every step succeeding: 100 + 10 + 5 × 10 = 160; a failed
	/// channel file subtracts 10.
	/// </summary>
	public static int ServerProgress=0;//服务器加载进度
	/// <summary>
	/// 1 marks a failed switch file or no cached data, 2 the local settings file, and 4 the SDK or
	/// channel file; -1 means nothing has failed.
	/// </summary>
	public static int LoadFailedNumber=-1;//报错次数
	public static bool IsSDKChannel=false;
	public static bool LoadFailed=false;//加载服务器是否失败

	public static bool IsOnline =false;//是否连网
	public static bool IsServerGoing=false;
	string MyMac = string.Empty;




	void Start ()
	{}

	// Update is called once per frame
	void Update()
	{
		// IsServerGoing is cleared before the coroutine starts, so each trigger runs LoadXml only
		// once.
		if(IsServerGoing&&Plugin_Miririo.SaveAppMD5!=string.Empty&&CurrentChannel!=string.Empty && Plugin_Miririo.SimKey!=string.Empty)
		{
			IsServerGoing=false;
			StartCoroutine(LoadXml());
		}
	}
	
	IEnumerator LoadXml()
	{
		if(!OffLineMode)
		{
			IsOnline=true;
			LoadFailed=false;
	
			// Must finish first because it sets isWebAccess and isLocalAccess; if it fails they
			// stay empty and both branches fall back to the cached UpdateCode check.
			yield return StartCoroutine(IsReloadNeed());

	
			ServerProgress =100;
			if(isWebAccess=="1")
			{
				yield return StartCoroutine(LoadWebAccess());
				ServerProgress +=10;
			}
			else
			{
				// A non-empty UpdateCode means an earlier run cached settings, so loading can
				// continue from them; otherwise nothing was ever loaded and the load is marked as
				// failed.
				if(PlayerPrefs.GetString("UpdateCode")!=string.Empty)
				{
					ServerProgress +=10;
				}
				else
				{
					IsOnline=false;
					LoadFailed=true;
					LoadFailedNumber=1;
					LoadFailedWord="1:Never Load Data,Load Failed";
					PrintLocal("[LoadXml:Failed]"+LoadFailedWord);
				}
			}


			// LoadLocalAccess has to run before the other steps because it fills GameLocalSetting
			// and sets ReloadresouceNeed, which they depend on.
			if(isLocalAccess=="1")
			{
				///通用部分
				yield return StartCoroutine(LoadLocalAccess());
				ServerProgress +=10;
				yield return StartCoroutine(LoadAllPNG());
				ServerProgress +=10;
				yield return StartCoroutine(LoadSDKSetting());//SDK配置
				ServerProgress +=10;
				yield return StartCoroutine(LoadChannelSetting());//渠道配置
				ServerProgress +=10;
				yield return StartCoroutine(LoadAllPlayerPrefs());
				ServerProgress +=10;

				// Runs last and overwrites IsOnline with its own result.
				yield return StartCoroutine(LoadTime());
				///通用部分End
			}
			else
			{
				if(PlayerPrefs.GetString("UpdateCode")!=string.Empty)
				{
					// Credits the 80 points that the skipped local steps would have added.
					ServerProgress +=80;
				}
				else
				{
					IsOnline=false;
					LoadFailed=true;
					LoadFailedNumber=1;
					LoadFailedWord="1:Never Load Data,Load Failed";
					PrintLocal("[LoadXml:Failed]"+LoadFailedWord);
				}
			}
		}
		else
		{
			IsOnline=false;
		}

	}

	IEnumerator IsReloadNeed()
	{
		// The file is expected to hold WebAccess, LocalAccess and UpdataNotice under
		// N[Version]["Android"]; in SimpleJSON a missing key reads as an empty string.
		string web = serverlocal+"/GameDataLoad.json";

		WWW w= new WWW (web);
		yield return w;
		if(w.isDone&&w.error==null)
		{
			IsOnline=true;
			//判断程序是否要刷新
			JSONNode N = JSON.Parse(w.text);
			isWebAccess=N[Version]["Android"]["WebAccess"].Value;//0关闭1开启
			isLocalAccess=N[Version]["Android"]["LocalAccess"].Value;//0关闭1开启

			isUpdataNotice=N[Version]["Android"]["UpdataNotice"].Value;

			PrintLocal("[IsReloadNeed:Success]");
		}
		else
		{
			IsOnline=false;
			LoadFailed=true;
			LoadFailedNumber=1;
			// The message lists the URL, isDone and the request error on separate lines.
			LoadFailedWord="1:"+web+" error \n"+"2:StateAccess:"+w.isDone.ToString()+"\n"+"3:Error"+w.error;
			PrintLocal("[IsReloadNeed:Failed]"+LoadFailedWord);
		}
	}

	IEnumerator LoadLocalAccess()
	{
		string web = serverlocal+"/GameLocalSetting.json";
		
		WWW w= new WWW (web);
		yield return w;
		if(w.isDone&&w.error==null)
		{
			JSONNode N = JSON.Parse(w.text);
			// Stores the whole parsed tree as text for the later steps.
			GameLocalSetting=N.ToString();
			string isUpDate=N[Version]["UpdateCode"].Value;
			// Example: stored "3" and server "4" triggers a reload and stores "4"; with both at
			// "4" and no forced reload, this branch is skipped.
			if(PlayerPrefs.GetString("UpdateCode")!=isUpDate||ReloadresouceNeed)
			{
				PlayerPrefs.SetString("UpdateCode",isUpDate);
				ReloadresouceNeed=true;
				GameAccessName=N[Version]["GameAccessName"].Value;//app渠道包名
				PlayerPrefs.SetString("GameAccessNameBuff",GameAccessName);
				GameAccessID=N[Version]["GameAccessID"].Value;//渠道唯一编号
				PlayerPrefs.SetString("GameAccessIDBuff",GameAccessID);
				// Security is read from the root of the file, not from the Version section.
				Security=N["Security"].Value;
				PlayerPrefs.SetString("SecurityBuff",Security);
				
				Md5Swtich=N[Version]["GameSetting"]["Channel"]["Md5Swtich"].Value;
				PlayerPrefs.SetString("Md5SwtichBuff",Md5Swtich);
				PrintLocal("[LoadLocalAccess:Success]");
				PrintLocal("GameAccessName="+GameAccessName+" GameAccessID="+GameAccessID+" Md5Swtich="+Md5Swtich+" Security="+Security);
			}
			else
			{
				// Handles an unchanged UpdateCode whose cached copies are empty: the values are
				// restored from the server and a reload is forced.
				if(PlayerPrefs.GetString("GameAccessNameBuff")==string.Empty && PlayerPrefs.GetString("SecurityBuff")==string.Empty)
				{
					ReloadresouceNeed=true;
					PlayerPrefs.SetString("UpdateCode",isUpDate);
					ReloadresouceNeed=true;
					GameAccessName=N[Version]["GameAccessName"].Value;
					PlayerPrefs.SetString("GameAccessNameBuff",GameAccessName);
					GameAccessID=N[Version]["GameAccessID"].Value;
					PlayerPrefs.SetString("GameAccessIDBuff",GameAccessID);
					Security=N["Security"].Value;
					PlayerPrefs.SetString("SecurityBuff",Security);
					
					Md5Swtich=N[Version]["GameSetting"]["Channel"]["Md5Swtich"].Value;
					PlayerPrefs.SetString("Md5SwtichBuff",Md5Swtich);
					PrintLocal("[LoadLocalAccess:Reload->Success]");

				}
			}
		}
		else
		{
			IsOnline=false;
			LoadFailed=true;
			LoadFailedNumber=2;
			LoadFailedWord="1:"+web+" error \n"+"2:StateAccess:"+w.isDone.ToString()+"\n"+"3:Error"+w.error;
			PrintLocal("[LoadLocalAccess:Failed]"+LoadFailedWord);
		}
	}
	//加载图片包含 背景图，公告图等资源
	IEnumerator LoadAllPNG()
	{
		// Without a reload the image files from an earlier run are kept.
		if(ReloadresouceNeed)
		{
			JSONNode N = JSON.Parse(GameLocalSetting);

			string postion;
			
			postion=N[Version]["GameSetting"]["Announcement"].Value;
			if(postion!=string.Empty)
			{
				// The keyword names both the saved file and its PlayerPrefs key.
				yield return StartCoroutine(LoadPNG(postion,"Announcement"));
			}

			postion=N[Version]["GameSetting"]["BackGround"].Value;
			if(postion!=string.Empty)
			{
				yield return StartCoroutine(LoadPNG(postion,"BackGround"));
			}
		}
	}

	
	//加载SDK配置
	IEnumerator LoadSDKSetting()
	{
		if(ReloadresouceNeed)//是否要加载
		{
			// Each channel has its own file; when the request fails, the channel is treated as
			// having no SDK configuration.
			string web = serverlocal+"/SDKSetting/"+CurrentChannel+".json";
			
			WWW w= new WWW (web);
			yield return w;
			if(w.isDone&&w.error==null)
			{
				// Marks the channel once its file exists, whether or not SDKNeed is "1".
				PlayerPrefs.SetString("IsSDKChannel","1");
				JSONNode N = JSON.Parse(w.text);
				isSDKNeed=N[Version]["SDKNeed"].Value;
				yield return StartCoroutine(SavePlayerPrefs("isSDKNeed",isSDKNeed));
				if(isSDKNeed=="1")
				{
					SDKKey=N[Version]["SDKKey"].Value;
					SDKValue=N[Version]["SDKValue"].Value;
					yield return StartCoroutine(SavePlayerPrefs("SDKKey",SDKKey));
					yield return StartCoroutine(SavePlayerPrefs("SDKValue",SDKValue));
					// Reads PID1, PID2 and so on until a paycode is empty. Example: with PID1 and
					// PID2 defined, it saves PID1paycode, PID1pricefloat, PID1des and the same for
					// PID2, then stops at PID3; a gap in the numbering ends the loop early.
					int countPID=1;
					while(true)//加载渠道
					{
						string paycode,pricefloat,des;


						paycode=N[Version]["PID"+countPID]["paycode"].Value;
						if(paycode==string.Empty)
						{break;}
					
						pricefloat=N[Version]["PID"+countPID]["pricefloat"].Value;
						des=N[Version]["PID"+countPID]["des"].Value;
						

						//PID记录到PlayerPrefs
						yield return StartCoroutine(SavePlayerPrefs("PID"+countPID+"paycode",paycode));
						yield return StartCoroutine(SavePlayerPrefs("PID"+countPID+"pricefloat",pricefloat));
						yield return StartCoroutine(SavePlayerPrefs("PID"+countPID+"des",des));
						countPID++;
					}

					PrintLocal("[LoadSDKSetting:Success]");
				}
			}
			else
			{
				// This failure sets only the error code; LoadFailed and IsOnline are left
				// unchanged.
				LoadFailedNumber=4;
				PrintLocal("[LoadSDKSetting:Failed]->Don't have such SDK channel->"+CurrentChannel);
			}
		}
	}
	//加载渠道配置
	IEnumerator LoadChannelSetting()
	{
		if(ReloadresouceNeed)//是否要加载
		{
			string web = serverlocal+"/ChannelSetting/"+CurrentChannel+".json";
			
			WWW w= new WWW (web);
			yield return w;
			if(w.isDone&&w.error==null)
			{
				JSONNode N = JSON.Parse(w.text);
				string CMd5Swtich=N[Version]["Md5Swtich"].Value;
				string WechatShareSwitch=N[Version]["WechatShareSwitch"].Value;
				string WechatLogo=N[Version]["WechatLogo"].Value;
				string UpdatePNG=N[Version]["UpdatePNG"].Value;
				string UpdatePNGLink=N[Version]["UpdatePNGLink"].Value;

				if(UpdatePNG!=string.Empty)
				{
					yield return StartCoroutine(LoadPNG(UpdatePNG,"UpdatePNG"));
				}


				// The keys carry the channel name as a prefix, so they stay apart from the global
				// Md5Swtich and WechatShareSwitch keys written by LoadAllPlayerPrefs.
				yield return StartCoroutine(SavePlayerPrefs(CurrentChannel+"Md5Swtich",CMd5Swtich));
				yield return StartCoroutine(SavePlayerPrefs(CurrentChannel+"WechatShareSwitch",WechatShareSwitch));
				yield return StartCoroutine(SavePlayerPrefs(CurrentChannel+"WechatLogo",WechatLogo));
				yield return StartCoroutine(SavePlayerPrefs(CurrentChannel+"UpdatePNG",UpdatePNG));
				yield return StartCoroutine(SavePlayerPrefs(CurrentChannel+"UpdatePNGLink",UpdatePNGLink));
				PrintLocal("[LoadChannelSetting:Success]");
			}
			else
			{
				// Cancels the 10 points that LoadXml adds after this step returns.
				ServerProgress-=10;
				IsOnline=false;
				LoadFailedNumber=4;
				LoadFailedWord="LoadChannelSetting:"+web+" error \n"+"2:StateAccess:"+w.isDone.ToString()+"\n"+"3:Error"+w.error;
				PrintLocal("[LoadChannelSetting:Failed]"+LoadFailedWord);
			}
		}
	}

//加载各种PlayerPrefs设置
IEnumerator LoadAllPlayerPrefs()
{
	if(ReloadresouceNeed)
	{
		// Parses the text cached by LoadLocalAccess.
		JSONNode N = JSON.Parse(GameLocalSetting);

		string keyword;
		
		keyword=N[Version]["GameSetting"]["RoleList"]["Min"].Value;
		yield return StartCoroutine(SavePlayerPrefs("Min",keyword));
		keyword=N[Version]["GameSetting"]["RoleList"]["Max"].Value;
		yield return StartCoroutine(SavePlayerPrefs("Max",keyword));
		
		keyword=N[Version]["GameSetting"]["Channel"]["Md5Swtich"].Value;
		yield return StartCoroutine(SavePlayerPrefs("Md5Swtich",keyword));
		keyword=N[Version]["GameSetting"]["Channel"]["WechatShareSwitch"].Value;
		yield return StartCoroutine(SavePlayerPrefs("WechatShareSwitch",keyword));

		keyword=N[Version]["GameSetting"]["Channel"]["GameStartInter"].Value;
		yield return StartCoroutine(SavePlayerPrefs("GameStartInter",keyword));
	}
	
}

	IEnumerator LoadWebAccess()
	{
		yield return null;
	}

	IEnumerator LoadPNG(string postion,string keyword)
	{
		if(ReloadresouceNeed)
		{
			if(postion!=string.Empty)
			{
				// The old file is deleted before downloading, so if the download fails no file
				// remains at that path.
				if(File.Exists(Application.persistentDataPath+"/"+keyword+".qinsorce"))
				{
					File.Delete(Application.persistentDataPath+"/"+keyword+".qinsorce");
				}
				
				WWW pngwww = new WWW (postion);
				yield return pngwww;
				
				if (pngwww.isDone&&pngwww.error==null&&pngwww.texture!=null) 
				{				
					// The texture is re-encoded as PNG whatever the source format, and the full
					// file path is saved under "LoadPNG" plus the keyword for later reads.
					byte[] byt = pngwww.texture.EncodeToPNG();
					System.IO.File.WriteAllBytes(Application.persistentDataPath+"/"+keyword+".qinsorce", byt);
					PlayerPrefs.SetString("LoadPNG"+keyword,Application.persistentDataPath+"/"+keyword+".qinsorce");
					PrintLocal("[LoadPNG]->LoadPNG"+keyword);
				}
			}
		}
	}

	/// <summary>
	/// Writes the value and then waits one frame, so a chain of saves is spread across frames.
	/// </summary>
	IEnumerator SavePlayerPrefs(string keyword,string keyvalue)
	{
		PlayerPrefs.SetString(keyword,keyvalue);
		yield return null;
	}
	
	public static string reward_type="-1";
	public static string reward_num="-1";
	
	public IEnumerator Gift_GetPid(string code)
	{
		
		string url = exchange;
		// Resets reward_type so a caller sees "-1" until this request succeeds.
		reward_type="-1";
		
		WWWForm form = new WWWForm();
		form.AddField("appid", GameAccessName);
		form.AddField("accesstoken", reward_num);
		form.AddField("code", code);
		
		WWW getData = new WWW(url,form);
		
		yield return getData;
		
		if(getData.error!=null)
		{
			yield return null;
		}
		else
		{
			JSONNode N = JSON.Parse(getData.text);
			
			string errorcodeString;
			
			errorcodeString = N["errorcode"].Value;
			
			
			// Only errorcode "0" fills reward_type and reward_num; any other result or a network
			// error leaves reward_type at "-1".
			if( errorcodeString =="0")
			{
				
				reward_type = N["reward_type"].Value;
				reward_num = N["reward_num"].Value;
				
				
				print("valueString=" + reward_type + "errmsgString=" + reward_num);
			}
			else
			{
				
				yield return null;
			}
		}
		
		yield return null;
	}

	public void PrintLocal(string msg)
	{
		// Logging is switched by LogShow.
		if(LogShow){print(msg);}
	}

		public void UploadSorceToServer(int MyScore)
		{
			 // Each non-loopback interface that has a physical address overwrites MyMac, so the
			 // last one listed wins; the stored user id is appended to it.
			 NetworkInterface[] networkInterfaces =NetworkInterface.GetAllNetworkInterfaces ();
			foreach (NetworkInterface nic in networkInterfaces)
			{
				if(nic.NetworkInterfaceType==NetworkInterfaceType.Loopback||nic.GetPhysicalAddress().ToString ()==string.Empty){continue;}
				MyMac=nic.GetPhysicalAddress().ToString ()+PlayerPrefs.GetString ("TencentUserID");
					print("Mac = "+nic.GetPhysicalAddress().ToString ());
			}
			
			int StateCode=1;
			
			var msg = new tnt.game.MessageUploadScoreReq
			{
				mac=MyMac,
				newscore=MyScore
			};
			
			// The handler is removed before it is added, so repeated uploads do not register
			// Receive twice.
			NetworkInstance.instance.SendProtocol (StateCode, msg);
			NetworkInstance.instance.receiveHandler -= Receive;
			NetworkInstance.instance.receiveHandler += Receive;
		}

	
	private void Receive(System.Object ob,System.EventArgs ar)
	{
		
		// Messages of any other type are ignored; a score notice is only logged.
		var msg = ob as tnt.game.MessageUploadScoreNoti;
		if (msg != null)
		{
			PrintLocal("percent->"+msg.percent +" rank->"+msg.rank);
		}

	}

	

	IEnumerator UploadSorceToServerWeb(int MyScore)
	{
		
		// The web upload uses the device identifier instead of a network address.
		MyMac=SystemInfo.deviceUniqueIdentifier.ToString ()+PlayerPrefs.GetString ("TencentUserID");
			print("Mac = "+MyMac);

		// Example: a score of 120 produces UpLoadSocreWeb followed by "mac=<id>&score=120".
		string web = UpLoadSocreWeb+"mac="+MyMac+"&score="+MyScore;

		WWW w= new WWW (web);
		yield return w;
		if(w.isDone&&w.error==null)
		{
			SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(w.text);
			string Bank_ret=N["ret"].Value;
			string Bank_percent=N["percent"].Value;
			string Bank_rank=N["rank"].Value;
			
			Ret=Bank_ret;
			// rank and percent must be integer strings; if int.Parse throws, the coroutine stops
			// and RankShow is not started.
			Rank=int.Parse(Bank_rank);
			Parcent=int.Parse(Bank_percent);

			print("Ret="+Ret);
			print("Parcent="+Parcent);
			print("Rank="+Rank);
			
			// Starts the ranking display only after the static results are set.
			StartCoroutine(EndGameScript.egs.RankShow());
		}
		
		
	}

	/// <summary>
	/// Public entry point that runs the web upload on this component.
	/// </summary>
	public void UploadSorce(int MyScore)
	{
		StartCoroutine(UploadSorceToServerWeb(MyScore));
	}				
	
	IEnumerator LoadTime()
	{
		WWW w= new WWW (time);
		
		yield return w;
		if(w.isDone&&w.error==null)
		{
			// The response must be text that Convert.ToDateTime can parse. Example: a server time
			// 30 hours ahead gives Days = 1, so istoday is false; any gap under 24 hours in either
			// direction counts as today.
			DateTime serverDT = Convert.ToDateTime(w.text);
			TimeSpan ts = serverDT-DateTime.Now;
			if(ts.Days==0){istoday=true;}else{
				istoday=false;
			}
			
			isOnlineTime=true;
			IsOnline=true;
			
		}
		else
		{
	
			isOnlineTime=false;
			IsOnline=false;
		}
	}

	/// <summary>
	/// Set by LoadTime: true when the server time was read.
	/// </summary>
	public static bool isOnlineTime=false;
	
	
	public static bool istoday=false;

	public static string Ad_palfrom=string.Empty;
}
