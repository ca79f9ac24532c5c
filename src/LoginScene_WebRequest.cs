/*
 * Builds the request payloads for the login server and moves LoginScene_Controller on as results
 * arrive. In the chain shown here, GetAssetBundleVerComplete leads to DownAssetBundle, and
 * DownAssetBundleComplete calls the controller's Login. Login either succeeds through
 * LoginComplete or fails with type 1, which opens registration and leads to Regist and
 * RegistComplete. Both success paths end in GameStartTouchUnlock. Every request goes through
 * WebServer.StartWebRequest with an endpoint name, a dictionary payload and a request type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class LoginScene_WebRequest : MonoBehaviour
{
    public LoginScene_Controller m_pLoginScene;

    /// <summary>
    /// The channel entry is the list [ChannelType, ChannelId], with the user token appended only
    /// when the type is DORSALIO. platformType is fixed at 1 and clientVer at "56".
    /// </summary>
    public void Login()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        int platFormType = 1;
        data.Add("platformType", platFormType);

        List<object> channel = new List<object>();
        channel.Add(PlayerManager.GetInst().ChannelType);
        channel.Add(PlayerManager.GetInst().ChannelId);
        if (PlayerManager.GetInst().ChannelType == (int)GlobalDefine.LoginType.DORSALIO)
        {
            channel.Add(PhoneManager.Instance.m_strCMEGUserToken);
        }
        data.Add("channel", channel);
        data.Add("clientVer", "56");
        data.Add("assetBundleVer", PlayerManager.GetInst().m_iAssetBundleVer);
        data.Add("deviceId", SystemInfo.deviceUniqueIdentifier);
        data.Add("email", PlayerManager.GetInst().ChannelEmail);
   
        WebServer.Instance.StartWebRequest("login", data, true, WebServer.RequestData.Type.Auth);
    }

    public void LoginComplete()
    {
        PhoneManager.Instance.RecordUserRole(1);
        m_pLoginScene.GameStartTouchUnlock();
    }

    /// <summary>
    /// Only failType 1, meaning no account to log into, opens the registration panel; other codes
    /// do nothing here.
    /// </summary>
    public void LoginFail(int failType)
    {
        if(failType == 1)
        {
            m_pLoginScene.OpenRegistPanel();
        }
    }

    public void Regist(string nickName)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        int platFormType = 1;
        data.Add("platformType", platFormType);

        List<object> channel = new List<object>();
        channel.Add(PlayerManager.GetInst().ChannelType);

        // An empty ChannelId, as for a guest with no saved id, is sent as null rather than as an
        // empty string.
        if(PlayerManager.GetInst().ChannelId.Equals(string.Empty))
        {
            channel.Add(null);
        }
        else
        {
            channel.Add(PlayerManager.GetInst().ChannelId);
        }

        if (PlayerManager.GetInst().ChannelType == (int)GlobalDefine.LoginType.DORSALIO)
        {
            channel.Add(PhoneManager.Instance.m_strCMEGUserToken);
        }
        data.Add("channel", channel);
        data.Add("clientVer", "56");
        data.Add("assetBundleVer", PlayerManager.GetInst().m_iAssetBundleVer);
        data.Add("deviceId", SystemInfo.deviceUniqueIdentifier);
        data.Add("name", nickName);
        data.Add("email", PlayerManager.GetInst().ChannelEmail);

        WebServer.Instance.StartWebRequest("regist", data, true, WebServer.RequestData.Type.Auth);
    }

    /// <summary>
    /// Hides the registration panel and sets LastSelectMapId to 1 for the new account. It records
    /// user roles 2, 4 and 1 in that order before unlocking the start screen.
    /// </summary>
    public void RegistComplete()
    {
        m_pLoginScene.m_pRegistPanel.SetActive(false);

        PlayerPrefs.SetInt("LastSelectMapId", 1);
        PhoneManager.Instance.RecordUserRole(2);
        PhoneManager.Instance.RecordUserRole(4);
        PhoneManager.Instance.RecordUserRole(1);
        m_pLoginScene.GameStartTouchUnlock();
    }

    public void RegistFail(int failType)
    {
        if(failType == 1)
        {
            m_pLoginScene.OpenOkPanel(LanguageManager.GetInst().GetText("REGIST_ERROR_1"), UI_Ok.State.Normal);
        }
        else if(failType == 2)
        {
            m_pLoginScene.OpenOkPanel(LanguageManager.GetInst().GetText("REGIST_ERROR_2"), UI_Ok.State.Normal);
        }
    }

    public void GetNationCode()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        WebServer.Instance.StartWebRequest("getCountryCode", data, true, WebServer.RequestData.Type.Auth);
    }

    public void GetNationCodeComplete()
    {

    }

    public void GetNationCodeFail(int failType)
    {

    }

    public void SetNationCode(int nationCode)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("countryCode", nationCode);

        // This request is sent with type Play, unlike the Auth and Open requests in this class.
        WebServer.Instance.StartWebRequest("user/updateCountryCode", data, true, WebServer.RequestData.Type.Play);
    }

    public void SetNationCodeComplete()
    {
        m_pLoginScene.GameStartTouchUnlock();
    }

    public void SetNationCodeFail(int failType)
    {

    }

    public void GetAssetBundleVer()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        WebServer.Instance.StartWebRequest("getClientSync", data, true, WebServer.RequestData.Type.Open);
    }

    public void GetAssetBundleVerComplete()
    {
        // Compares PlayerManager's client version with the built-in 56. For example, 57 opens the
        // update popup and the chain stops there, while 56 or lower continues to DownAssetBundle.
        if (PlayerManager.GetInst().m_iClientVer > int.Parse("56"))
        {
            m_pLoginScene.OpenOkPanel(LanguageManager.GetInst().GetText("WEB_SERVER_ERROR_96"), UI_Ok.State.Update);
        }
        else
        {
            DownAssetBundle();
        }
    }

    public void GetAssetBundleVerFail(int failType)
    {

    }

    public void DownAssetBundle()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        WebServer.Instance.StartWebRequest("downAssetBundle", data, true, WebServer.RequestData.Type.Auth);
    }

    public void DownAssetBundleComplete()
    {
        m_pLoginScene.Login();
    }
}
