/*
 * Connects the game to an Android SDK through Unity's current activity. Outgoing requests call
 * Java methods on JO by name, and results come back through the public callback methods, most
 * taking a JSON or numeric string. Startup runs InitAndroidYongHeSDK, OnInitCallback,
 * LaunchLoginActivity and then OnLoginCallback, which stores the channel id in PlayerManager and
 * starts the login web request. A purchase runs BuyMarketItem, YHPay and PayCallback, then polls
 * the mail count at most three times, five seconds apart, with buyData and requestCount shared
 * across those steps. Quitting goes through the SDK's exit and OnExitCallback, and RecordUserRole
 * reports role data.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class PhoneManager : MonoBehaviour
{

	/// <summary>
	/// JO is assigned only in Awake, and every SDK call in this class goes through it.
	/// </summary>
	AndroidJavaClass JC;
	AndroidJavaObject JO;
	/// <summary>
	/// Set only by a successful init callback; once true, InitAndroidYongHeSDK skips Init and goes
	/// straight to login.
	/// </summary>
	bool m_isSDKInit = false;
	static PhoneManager m_Instance = null;

	/// <summary>
	/// Result codes the SDK reports. Callbacks compare the parsed resultCode or the raw string
	/// against these, e.g. 4 for a login success or 36 for a confirmed exit.
	/// </summary>
	public enum LYCODE {
		CODE_NO_NETWORK = 0,
		CODE_INIT_SUCCESS = 1,
		CODE_INIT_FAIL = 2,
		CODE_UNINIT = 3,
		CODE_LOGIN_SUCCESS = 4,
		CODE_LOGIN_FAIL = 5,
		CODE_LOGIN_TIMEOUT = 6,
		CODE_UNLOGIN = 7,
		CODE_LOGOUT_SUCCESS = 8,
		CODE_LOGOUT_FAIL = 9,
		CODE_PAY_SUCCESS = 10,
		CODE_PAY_FAIL = 11,
		CODE_TAG_ADD_SUC = 12,
		CODE_TAG_ADD_FAIL = 13,
		CODE_TAG_DEL_SUC = 14,
		CODE_TAG_DEL_FAIL = 15,
		CODE_ALIAS_ADD_SUC = 16,
		CODE_ALIAS_ADD_FAIL = 17,
		CODE_ALIAS_REMOVE_SUC = 18,
		CODE_ALIAS_REMOVE_FAIL = 19,
		CODE_PUSH_MSG_RECIEVED = 20,
		CODE_PARAM_ERROR = 21,
		CODE_PARAM_NOT_COMPLETE = 22,
		CODE_SHARE_SUCCESS = 23,
		CODE_SHARE_FAILED = 24,
		CODE_UPDATE_SUCCESS = 25,
		CODE_UPDATE_FAILED = 26,
		CODE_REAL_NAME_REG_SUC = 27,
		CODE_REAL_NAME_REG_FAILED = 28,
		CODE_ADDICTION_ANTI_RESULT = 29,
		CODE_PUSH_ENABLED = 30,
		CODE_POST_GIFT_SUC = 31,
		CODE_POST_GIFT_FAILED = 32,
		CODE_PAY_CANCEL = 33,
		CODE_PAY_UNKNOWN = 34,
		CODE_PAYING = 35,
		CODE_EXIT_SUCCESS = 36,
		CODE_EXIT_FAIL = 37,
	}

	public string m_strCMEGUserToken;

	/// <summary>
	/// AddComponent on a new active GameObject runs Awake at once, and Awake assigns m_Instance to
	/// that same component.
	/// </summary>
	public static PhoneManager Instance
	{
		get
		{
			if (m_Instance == null)
				m_Instance = new GameObject("PhoneManager").AddComponent<PhoneManager>();
			
			return m_Instance;
		}
		
	}

	void Awake()
	{
		// Keeps this object alive across scene loads, so the callbacks still reach it after
		// AutoFade switches scenes.
		DontDestroyOnLoad(this);
		
        // Awake overwrites m_Instance even when one is already set, so the most recently awakened
        // component is the one Instance returns.
        m_Instance = this;

		// The activity exists from the app's start, so every route (guest and Game Center too) reaches it.
		JC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		JO = JC.GetStatic<AndroidJavaObject> ("currentActivity");
	}

	public void OnLoginCallback(string jData) 
	{
		//jData :: JSON数据
		// LY_LoginResult: {
		//                     suc :"true",  （登录成功:true  失败:false）
		//                     userId: 用户id（建议保存到本地，以备本地游戏内其他地方使用）,
		//		               extension :具体参见调试版Demo中可以跳转到sdk的界面（登录请求的extension）,
		//				       username: 用户名 （SDK的用户名 即返回del-SdkUserID）,
		//				       sdkUserID: SDKuserId （SDK的用户ID）
		//                  }
		if (jData == null || jData == string.Empty) {
			Debug.LogError("登录失败 ，返回参数为NULL！！！");
			return;
		}
		
		Debug.Log ("登陆完成后回调");
		
		JsonData _jDataJson = JsonMapper.ToObject (jData);
		
		// resultCode is turned into text, trimmed and parsed; non-numeric text makes int.Parse
		// throw before either branch runs.
		int _resultCode = int.Parse (_jDataJson ["resultCode"].ToString().Trim());
		if(_resultCode == (int)LYCODE.CODE_LOGIN_SUCCESS)
		{
			bool isSucceed = _jDataJson["suc"].ToString().Trim() == "true";
			long _Uid = long.Parse(_jDataJson["userId"].ToString().Trim());
			string _userID = _jDataJson["sdkUserID"].ToString();
			string _userName = _jDataJson["username"].ToString();
			string _sdkUserName = _jDataJson["sdkUsername"].ToString();

			string _extension = _jDataJson["extension"].ToString();


			m_strCMEGUserToken = _jDataJson["token"].ToString();
			//登陆成功
			PlayerManager.GetInst().ChannelType = 1;
			// ChannelId is the SDK's numeric userId written back as text, e.g. " 0042" parses to
			// 42 and is stored as "42".
			PlayerManager.GetInst().ChannelId = _Uid.ToString();

			// Requires a loaded scene with an object named SceneController that carries
			// LoginScene_Controller, because it is looked up by name on each call.
			LoginScene_Controller _scene = GameObject.Find ("SceneController").GetComponent<LoginScene_Controller> ();

			_scene.m_pLoginWebRequest.Login();
		}
		else
		{
			LoginScene_Controller _scene = GameObject.Find ("SceneController").GetComponent<LoginScene_Controller> ();
			// Any code other than CODE_LOGIN_SUCCESS, such as 5 or 6, shows the failure panel in
			// state ReLogin.
			_scene.OpenOkPanel(LanguageManager.GetInst().GetText("DORSALIO_LOGIN_FAIL"),UI_Ok.State.ReLogin);
		}
	}
	
	
	public void OnSwitchAccountCallback(string jData) 
	{
		//jData :: JSON数据
		// LY_LoginResult: {
		//                     suc :"true",  （登录成功:true  失败:false）
		//                     userId: 用户id（建议保存到本地，以备本地游戏内其他地方使用）,
		//		               extension :具体参见调试版Demo中可以跳转到sdk的界面（登录请求的extension）,
		//				          username: 用户名 （SDK的用户名 即返回del-SdkUserID）,
		//				        sdkUserID: SDKuserId （SDK的用户ID）
		//                  }
		if (jData == null || jData == string.Empty) {
			Debug.LogError("登录失败 ，返回参数为NULL！！！");
			return;
		}
		
		Debug.Log ("切换到新账号的回调");
	JsonData _jDataJson = JsonMapper.ToObject (jData);

bool isSucceed = _jDataJson["suc"].ToString().Trim() == "true";
long _Uid = long.Parse(_jDataJson["userId"].ToString().Trim());
string _userID = _jDataJson["sdkUserID"].ToString();
string _userName = _jDataJson["username"].ToString();
string _sdkUserName = _jDataJson["sdkUsername"].ToString();

string _token = _jDataJson["token"].ToString();

string _extension = _jDataJson["extension"].ToString();
	}

	public void OnLogOutCallback()
	{	
		Debug.Log ("用户登出");
		// PlayerPrefs persists between sessions, so the empty LoginType remains after the app
		// restarts.
		PlayerPrefs.SetString("LoginType" ,string.Empty);

			//返回到登录界面
			AutoFade.LoadLevel ("LoginScene");
	}
	
	public void OnRealNameRegisterCallback(string resultCode)
	{
		if (resultCode == null || resultCode == string.Empty) {
			Debug.LogError("实名认证失败 ，返回参数为NULL！！！");
			return;
		}
		
		int _resultCode = int.Parse (resultCode);
	}

	public void ParamsContentCallBack(string jdata)
	{
		if (jdata == null || jdata == string.Empty) {
			Debug.LogError("ParamsContentCallBack : 返回值为NUll !!!");
			return;
		}

		Debug.Log ("是否开服的接口数据：  " + jdata);

		JsonData _backDataJson = JsonMapper.ToObject (jdata);
	}

	//初始化SDK
	public void InitAndroidYongHeSDK()
	{
		// Once the SDK is initialized (a return to the login scene), only its login runs again.
		if (m_isSDKInit) {
			LaunchLoginActivity();
			return;
		}
		
		Debug.Log ("获取安卓实例化对象！！   JO：  " + (JO == null));
		// Nothing is returned here; OnInitCallback receives the outcome, sets m_isSDKInit and
		// starts login on success.
		JO.Call ("Init");
	}
	
	public void OnInitCallback(string jData) 
	{
		//jData :: JSON数据
		// LY_InitResult: {
		//                     userId: 用户id（建议保存到本地，以备本地游戏内其他地方使用）,
		//               }
		if (jData == null || jData == string.Empty) {
			Debug.LogError("初始化失败 ，返回参数为NULL！！！");
			return;
		}
		
		Debug.Log ("初始化回调:  " + jData);
		
		JsonData _jDataJson = JsonMapper.ToObject (jData);
		
		int _resultCode = int.Parse (_jDataJson ["resultCode"].ToString().Trim());
		string _resultMsg = _jDataJson["msg"].ToString();

		// Only code 1 counts as success. Any other value, such as 2 or 0, shows a ReStart panel
		// and leaves m_isSDKInit false, so the next InitAndroidYongHeSDK call runs Init again.
		if(_resultCode == (int)LYCODE.CODE_INIT_SUCCESS)
		{
			m_isSDKInit = true;
			LaunchLoginActivity();
		}
		else
		{
			LoginScene_Controller _scene = GameObject.Find ("SceneController").GetComponent<LoginScene_Controller> ();
			_scene.OpenOkPanel(LanguageManager.GetInst().GetText("DORSALIO_INIT_FAIL"),UI_Ok.State.ReStart);
		}
		
		
	}
	


	//YongHe登陆
	public void LaunchLoginActivity()
	{
		JO.Call ("Login");
		Debug.Log ("调取登录接口");
	}

	public void AccountToLogOut()
	{
		JO.Call ("LogOut");
		Debug.Log ("用户登出");
	}
	
	public void OnRealNameRegister()
	{
		JO.Call ("OnRealNameRegister");
		Debug.Log ("调取实名认证接口");
	}


	//YongHe支付
	// extension       透传参数（选填）

	public void YHPay(int buyNum,int coinNum,string extension,int price,string productId,string productName,string productDesc, 
	                  string roleId,int roleLevel,string roleName,string serverId,string serverName,string vip,string payNotifyUrl = null) {


		// All order fields go into one JSON object that is passed to the Java Pay method as a
		// single string. payNotifyUrl is added only when given, so null leaves that key out.
		JsonData _YH_pay = new JsonData ();
		
		_YH_pay ["buyNum"] 		= buyNum;
		_YH_pay ["coinNum"] 	= coinNum;
		_YH_pay ["extension"] 	= extension;
		_YH_pay ["price"] 		= price;
		_YH_pay ["productId"]	= productId;
		_YH_pay ["productName"] = productName;
		_YH_pay ["productDesc"] = productDesc;
		_YH_pay ["roleId"]		= roleId;
		_YH_pay ["roleLevel"]	= roleLevel;
		_YH_pay ["roleName"]	= roleName;
		_YH_pay ["serverId"]	= serverId;
		_YH_pay ["serverName"]	= serverName;
		_YH_pay ["vip"]			= vip;
		if(payNotifyUrl!=null)
		_YH_pay ["payNotifyUrl"]		= payNotifyUrl;

		JO.Call ("Pay",_YH_pay.ToJson());

		Debug.Log ("调取支付接口");
		
	}
	
	
	public void PayCallback(string jData) 
	{
		if (jData == null || jData == string.Empty) {
			Debug.LogError("支付失败 ，返回参数为NULL！！！");
			return;
		}
		
		Debug.Log ("支付回调:  " + jData);
		
		JsonData _jDataJson = JsonMapper.ToObject (jData);
		
		int _resultCode = int.Parse (_jDataJson ["resultCode"].ToString().Trim());
		string _resultMsg = _jDataJson["msg"].ToString();
		
		// The result is acted on only when SceneController carries a LobbyScene_Controller.
		if(GameObject.Find ("SceneController").GetComponent<LobbyScene_Controller> () != null)
		{
			LobbyScene_Controller _pLobbyScene = GameObject.Find ("SceneController").GetComponent<LobbyScene_Controller>();

			_pLobbyScene.CloseLoadingPanel();


			// On CODE_PAY_SUCCESS (10) the mailbox is polled instead of reporting the purchase
			// here. Every other code, including cancel 33, shows INAPP_BUY_ERROR with the SDK's
			// msg.
			if(_resultCode == (int)LYCODE.CODE_PAY_SUCCESS)
			{
				MailCountRequest();
			}
			else
			{
				_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("INAPP_BUY_ERROR",_resultMsg),UI_Ok.State.Normal);
			}
		}
	}
	
	

	
	//调取退出游戏接口 直接退出
	public void OnGameQuit()
	{
		JO.Call ("ExitSDK");
		Debug.Log ("调取退出接口");
	}
	
	//SDK退出接口回调
	public void OnExitCallback(string data)

	{
				//data:: 退出结果
		if (data == null || data == string.Empty) {
			Debug.LogError("SDK退出接口回调 : 返回值为NUll !!!");
			return;
		}

		Debug.Log ("SDK退出接口 回调");
		//退出成功
		if (int.Parse (data) == (int)LYCODE.CODE_EXIT_SUCCESS) {
			Application.Quit();
		}//退出失败，no操作
		else if(int.Parse(data) == (int)LYCODE.CODE_EXIT_FAIL){
			Debug.Log("SDK退出失败 : 返回值为 LYCODE.CODE_EXIT_FAIL");
		}
	}

	//上报用户角色信息
	public void RecordUserRole(int moneyNum,long roleCreateTime,string roleID,string roleName,string roleLevel,
	                           long roleLevelUpTime,int serverID,string serverName,int dataType) {
		
		JsonData _RecordInfo = new JsonData ();
		_RecordInfo ["moneyNum"] 		= moneyNum;
		_RecordInfo ["roleCreateTime"] 	= roleCreateTime;
		_RecordInfo ["roleID"] 			= roleID;
		_RecordInfo ["roleName"] 		= roleName;
		_RecordInfo ["roleLevel"]		= roleLevel;
		_RecordInfo ["roleLevelUpTime"]	= roleLevelUpTime;
		_RecordInfo ["serverID"]		= serverID;
		_RecordInfo ["serverName"]		= serverName;
		_RecordInfo ["dataType"]		= dataType;

		JO.Call ("SubmitExtraData", _RecordInfo.ToJson());
		Debug.Log ("调取上报用户角色信息");
	}

	//拉取后台配置的参数
	public void GetInitParams(string data)
	{
		JO.Call ("getInitParams",data);
	}
	
	//逻辑代码实现将该Apk文件安装到设备中
	public void InstallApk(string apkPath){
		JO.Call("InstallApk",apkPath);
	}

	//获取游禾AndroidManifest.xml文件中meta-data的值
	public void GetMetaBooleanValue()
	{
		JO.Call ("getMetaBooleanValue");
		Debug.Log ("get android meta value");
	}

	/// <summary>
	/// Only the exact string "1" starts the SDK exit and returns true. Null, empty or any other
	/// value shows the game's own exit confirmation and returns false.
	/// </summary>
	public bool GetQuitMetaCallBack(string data)
	{
		if (data == null || data == string.Empty) {
			LobbyScene_Controller _Scene = GameObject.Find ("SceneController").GetComponent<LobbyScene_Controller> (); 
			_Scene.OpenOkCancelPanel (LanguageManager.GetInst ().GetText ("EXIT"), UI_OkCancel.State.Exit, true);
			return false;
		} else if (data == "1") {
			OnGameQuit();
			return true;

		} else {
			LobbyScene_Controller _Scene = GameObject.Find ("SceneController").GetComponent<LobbyScene_Controller> (); 
			_Scene.OpenOkCancelPanel (LanguageManager.GetInst ().GetText ("EXIT"), UI_OkCancel.State.Exit, true);
			return false;
		}
	}

	/// <summary>
	/// dataType values for RecordUserRole; OnApplicationQuit passes 5, TYPE_EXIT_GAME.
	/// </summary>
	public const int TYPE_SELECT_SERVER = 1;
	public const int TYPE_CREATE_ROLE = 2;
	public const int TYPE_ENTER_GAME = 3;
	public const int TYPE_LEVEL_UP = 4;
	public const int TYPE_EXIT_GAME = 5;


	
	public void RecordUserRole(int _type)
	{

		// Role level, level-up time, server id and server name are constants here; only gold,
		// server time, ChannelId, nickname and the type come from live state.
		RecordUserRole(PlayerManager.GetInst().GetGold(),(long)SubUtill.GetServerTime(),PlayerManager.GetInst().ChannelId,PlayerManager.GetInst().GetNickName(),
		               "1",1L,2,"LorneRioServer",_type);
        Debug.Log("Call RecordUserRole");
	}

	public MarketManager.MarketSaleData buyData;

	public void BuyMarketItem(MarketManager.MarketSaleData _buyData)
	{
		// Outside the lobby the purchase stops before any state changes, so buyData keeps its
		// previous value.
		if(GameObject.Find ("SceneController").GetComponent<LobbyScene_Controller>() != null)
		{
			GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().OpenLoadingPanel(LanguageManager.GetInst().GetText("LOAD_LOBBY_TEXT")); 
		}
		else
		{
			return;
		}

		// buyData is stored before YHPay because the polling path clears it once its attempts run
		// out.
		buyData = _buyData;
		string _payNotifyUrl = string.Empty;

		_payNotifyUrl = string.Format("http://paygame{0}.example:12000/debug/callbackBuyMarket", 2);

		// buyNum is 1 and coinNum is the player's current ruby balance; price and the product
		// fields come from the sale record.
		YHPay (1, PlayerManager.GetInst ().GetRuby (), "TestExtension", buyData.m_iCnPrice, buyData.m_iId.ToString (), buyData.m_strProductName, buyData.m_strProductDesc, 
		       PlayerManager.GetInst().ChannelId, 1, PlayerManager.GetInst().GetNickName(), "TestServerId", "LorneRioServer", "TestVip",
		       _payNotifyUrl);
	}




#region mail count request

	int requestCount = 0;
	public void MailCountRequest()
	{
			LobbyScene_Controller _pLobbyScene = GameObject.Find ("SceneController").GetComponent<LobbyScene_Controller>();
			// Resetting requestCount gives each successful payment a fresh budget of three polls.
			requestCount = 0;
			StartPostCountUpdate ();
	}

	public void StartPostCountUpdate()
	{
		// Each call below the limit adds one and starts a poll, so the first three calls show
		// attempts 1, 2 and 3. A fourth call finds 3, resets the counter, shows
		// PAY_MAILBOX_REQUEST_OVER and clears buyData.
		if(requestCount >=3)
		{
			requestCount = 0;
			LobbyScene_Controller _pLobbyScene = GameObject.Find ("SceneController").GetComponent<LobbyScene_Controller>();

			_pLobbyScene.CloseLoadingPanel();
			_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("PAY_MAILBOX_REQUEST_OVER"),UI_Ok.State.Normal); 
			buyData = null;
			return;
			
		}
		else
		{
			requestCount++;
			StartCoroutine(StartUpdatePostCnt());
		}
		
	}
	
	private IEnumerator StartUpdatePostCnt()
	{
		LobbyScene_Controller _pLobbyScene = GameObject.Find ("SceneController").GetComponent<LobbyScene_Controller>();
		// The loading panel shows the attempt number for five seconds before PostCntUpdate is
		// requested.
		_pLobbyScene.OpenLoadingPanel (LanguageManager.GetInst().GetText("PAY_MAILBOX_REQUESTING",requestCount.ToString()));
		yield return new WaitForSeconds (5);
		
		_pLobbyScene.m_pLobbyWebRequest.PostCntUpdate();
	}
#endregion

	/// <summary>
	/// Reports TYPE_EXIT_GAME when the app closes normally.
	/// </summary>
	private void OnApplicationQuit()
	{
		//暂时放在这里  这个是游戏正常退出流程
			RecordUserRole(5);
	}
}
