/*
 * Runs the Igaworks LiveOps popup flow for the login scene through one persistent object. Awake
 * registers the object, attaches the iOS plugin components and hooks the Android callbacks.
 * IgaworksSetting then either sets up LiveOps and requests the popup resource or, once that
 * resource has loaded, shows the popup again. Showing the popup sets m_iStep to 1, so a later
 * cancel of the popup quits the game. It also asks the login scene's web request for the asset
 * bundle version.
 */
using UnityEngine;
using AdBrixUnityAOS;
using IgaworksUnityAOS;

public class AdbrixManager : MonoBehaviour
{

    private static AdbrixManager m_Instance = null;
    /// <summary>
    /// Adding the component here runs Awake during AddComponent, and Awake also assigns m_Instance.
    /// </summary>
    public static AdbrixManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameObject("AdbrixHandler").AddComponent<AdbrixManager>();
            }
            return m_Instance;
        }
    }


	/// <summary>
	/// Set to 1 once the popup is shown. Init puts it back to 0, and after that the cancel
	/// callbacks no longer quit.
	/// </summary>
	[HideInInspector]
	public int m_iStep;

	/// <summary>
	/// Becomes true after a popup resource request succeeds. After that, IgaworksSetting skips the
	/// LiveOps setup and shows the popup directly.
	/// </summary>
	bool m_isPopupResourceLoad;


	public void Init()
	{
		m_iStep = 0;
	}

	void Awake()
	{
		// Keeps the handler alive across scene loads so that later plugin callbacks still reach
		// it.
		DontDestroyOnLoad(this);
		m_Instance = this;

		gameObject.AddComponent<IgaworksCorePluginIOS>();
		gameObject.AddComponent<AdBrixPluginIOS>();
		gameObject.AddComponent<LiveOpsPluginIOS>();

		m_isPopupResourceLoad = false;
		IgaworksInit ();
	}

	public void IgaworksInit()
	{
		/**********************************
		 IGAWorks SDK 초기화
		***********************************/
		IgaworksUnityPluginAOS.InitPlugin();

		
		/**********************************
		  LiveOps Callback init 
		  팝업이 사라진 후 행동을 설정해주세요
		  UI 인터렉션등에 사용하실 수 있습니다.

		 activity.xml에 기존 유니티 엑티비티가 있는 경우에 한해서
		 해당 화면에서만 이벤트 리스너를 설정해주시기 바랍니다.
		***********************************/
		IgaworksUnityPluginAOS.LiveOps.setLiveOpsPopupEventListener(); //팝업 리소스를 요청 할 유니티 액티비티에만 설정해주시기 바랍니다.

		IgaworksUnityPluginAOS.OnLiveOpsCancelPopupBtnClick = mOnAndroidLiveOpsPopupCancel;
		IgaworksUnityPluginAOS.OnRequestPopupResource = mOnAndroidLiveOpsPopupRequest;
	}


	public void mOnIOSLiveOpsPopupCancel(string result)
	{
		if (m_iStep == 1)
		{
			Application.Quit ();
		}
	}
	
	public void mOnAndroidLiveOpsPopupCancel()
	{
		if (m_iStep == 1)
		{
			Application.Quit ();
        }
		
	}

	public void mOnIOSLiveOpsPopupRequest()
	{
		/**********************************
		  원하는 타이밍에 팝업을 보여주실 수 있습니다.
		***********************************/
		
		m_iStep = 1;
		m_isPopupResourceLoad = true;
		LiveOpsPluginIOS.LiveOpsPopupShowPopups ("Inspect");	//adbrix > liveOps > popUp생성 > 팝업 명


		LoginScene_Controller pLoginScene = GameObject.Find("SceneController").GetComponent<LoginScene_Controller>();
		pLoginScene.m_pLoginWebRequest.GetAssetBundleVer();
	}
	
	public void mOnAndroidLiveOpsPopupRequest(bool isSuccess)
	{
		/**********************************
		  원하는 타이밍에 팝업을 보여주실 수 있습니다.
		***********************************/
		if(isSuccess)
		{
			m_iStep = 1;
			m_isPopupResourceLoad = true;
			IgaworksUnityPluginAOS.LiveOps.showPopUp ("Inspect"); //adbrix > liveOps > popUp생성 > 팝업 명


			LoginScene_Controller pLoginScene = GameObject.Find("SceneController").GetComponent<LoginScene_Controller>();
			pLoginScene.m_pLoginWebRequest.GetAssetBundleVer();
		}
		else
		{
			// When the resource request fails, the player sees an error panel whose state exits
			// the game instead of continuing the login.
			LoginScene_Controller pLoginScene = GameObject.Find("SceneController").GetComponent<LoginScene_Controller>();
			pLoginScene.OpenOkPanel (LanguageManager.GetInst ().GetText ("ERROR_EXCEPTION", PlayerManager.GetInst ().GetNickName ()), UI_Ok.State.GameExit);
		}
	}

	public void IgaworksSetting()
	{
		LoginScene_Controller pLoginScene = GameObject.Find("SceneController").GetComponent<LoginScene_Controller>();

		if( m_isPopupResourceLoad == false)
		{
			IgaworksUnityPluginAOS.Common.setUserId( SystemInfo.deviceUniqueIdentifier );
			IgaworksUnityPluginAOS.LiveOps.initialize();
			// Push stays enabled unless the stored push preference holds something other than 1.
			// An unset preference counts as 1.
			IgaworksUnityPluginAOS.LiveOps.enableService (PlayerPrefs.GetInt ("push", 1) == 1);
			IgaworksUnityPluginAOS.LiveOps.requestPopupResource();
		}
		else
		{
			m_iStep = 1;
			IgaworksUnityPluginAOS.LiveOps.showPopUp ("Inspect"); //adbrix > liveOps > popUp생성 > 팝업 명
			pLoginScene.m_pLoginWebRequest.GetAssetBundleVer();
		}

	}
}
