// Stands in for the publisher's Android SDK (its activity, reached as UnityPlayer.currentActivity). Each
// call is recorded in Calls; the SDK answers as UnitySendMessage does: on the next frame, to the object
// named "PhoneManager", with the JSON or code its callback reads:
//   Init               -> OnInitCallback {"resultCode":InitResultCode,"msg":...}
//   Login              -> OnLoginCallback {"resultCode":4,"suc":"true","userId":<long>,"sdkUserID",
//                         "username","sdkUsername","extension","token"} with the user id and token of the
//                         settings PUBLISHER_SDK_USER_ID (a number) and PUBLISHER_SDK_TOKEN; without them
//                         {"resultCode":5,"msg":...}
//   LogOut             -> OnLogOutCallback()
//   Pay                -> PayCallback {"resultCode":PayResultCode,"msg":...}: unpaid (11) unless a test
//                         sets PayResultCode
//   ExitSDK            -> OnExitCallback(ExitResultCode), "36" by default
//   getMetaBooleanValue-> GetQuitMetaCallBack(MetaValue), the manifest's "1" by default
//   OnRealNameRegister -> OnRealNameRegisterCallback(RealNameResultCode), "27" by default
//   getInitParams      -> ParamsContentCallBack(InitParams), "{}" (no parameters configured) by default
//   SubmitExtraData, InstallApk: recorded only.
// EngineLoop.Reset puts every setting back and empties Calls.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class PublisherSdkStandIn
{
    public sealed class SdkCall
    {
        public SdkCall(string method, string arg)
        {
            Method = method;
            Arg = arg;
        }

        public string Method { get; private set; }
        // The call's argument (the JSON of Pay and SubmitExtraData), null when there is none.
        public string Arg { get; private set; }

        public override string ToString()
        {
            return Arg == null ? Method : Method + " " + Arg;
        }
    }

    public const string RECEIVER = "PhoneManager";
    public const string USER_ID_SETTING = "PUBLISHER_SDK_USER_ID";
    public const string TOKEN_SETTING = "PUBLISHER_SDK_TOKEN";

    public const int CODE_INIT_SUCCESS = 1;
    public const int CODE_LOGIN_SUCCESS = 4;
    public const int CODE_LOGIN_FAIL = 5;
    public const int CODE_PAY_SUCCESS = 10;
    public const int CODE_PAY_FAIL = 11;
    public const int CODE_REAL_NAME_REG_SUC = 27;
    public const int CODE_EXIT_SUCCESS = 36;

    public static readonly List<SdkCall> Calls = new List<SdkCall>();

    public static int InitResultCode;
    // Null: success (4) when the settings hold a user id and token, else failure (5). Set to force a code.
    public static int? LoginResultCode;
    public static int PayResultCode;
    public static int ExitResultCode;
    public static int RealNameResultCode;
    public static string MetaValue;
    public static string InitParams;

    private static AndroidJavaObject s_pActivity;

    static PublisherSdkStandIn()
    {
        Reset();
        EngineLoop.OnReset += Reset;
    }

    // The SDK's activity object.
    public static AndroidJavaObject Activity
    {
        get
        {
            if (s_pActivity == null)
            {
                s_pActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            }
            return s_pActivity;
        }
    }

    public static void Reset()
    {
        Calls.Clear();
        InitResultCode = CODE_INIT_SUCCESS;
        LoginResultCode = null;
        PayResultCode = CODE_PAY_FAIL;
        ExitResultCode = CODE_EXIT_SUCCESS;
        RealNameResultCode = CODE_REAL_NAME_REG_SUC;
        MetaValue = "1";
        InitParams = "{}";
    }

    // The calls of one method, in order.
    public static List<SdkCall> CallsOf(string method)
    {
        return Calls.FindAll(c => c.Method == method);
    }

    internal static void Call(string method, object[] args)
    {
        string arg = args != null && args.Length > 0 ? Convert.ToString(args[0], System.Globalization.CultureInfo.InvariantCulture) : null;
        Calls.Add(new SdkCall(method, arg));

        switch (method)
        {
            case "Init":
                Answer("OnInitCallback", Json(new Dictionary<string, object>
                {
                    { "resultCode", InitResultCode },
                    { "msg", InitResultCode == CODE_INIT_SUCCESS ? "init success" : "init fail" },
                }));
                break;
            case "Login":
                Answer("OnLoginCallback", LoginAnswer());
                break;
            case "LogOut":
                Answer("OnLogOutCallback", null);
                break;
            case "Pay":
                Answer("PayCallback", Json(new Dictionary<string, object>
                {
                    { "resultCode", PayResultCode },
                    { "msg", PayResultCode == CODE_PAY_SUCCESS ? "pay success" : "pay fail" },
                }));
                break;
            case "ExitSDK":
                Answer("OnExitCallback", ExitResultCode.ToString());
                break;
            case "getMetaBooleanValue":
                Answer("GetQuitMetaCallBack", MetaValue);
                break;
            case "OnRealNameRegister":
                Answer("OnRealNameRegisterCallback", RealNameResultCode.ToString());
                break;
            case "getInitParams":
                Answer("ParamsContentCallBack", InitParams);
                break;
            case "SubmitExtraData":
            case "InstallApk":
                break;
            default:
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no method " + method + " in the publisher SDK");
        }
    }

    private static string LoginAnswer()
    {
        string userIdText = Environment.GetEnvironmentVariable(USER_ID_SETTING);
        string token = Environment.GetEnvironmentVariable(TOKEN_SETTING);
        long userId;
        bool hasAccount = !string.IsNullOrEmpty(userIdText) && !string.IsNullOrEmpty(token) && long.TryParse(userIdText.Trim(), out userId);
        int code = LoginResultCode ?? (hasAccount ? CODE_LOGIN_SUCCESS : CODE_LOGIN_FAIL);

        if (code != CODE_LOGIN_SUCCESS || !hasAccount)
        {
            string reason = hasAccount ? "login fail" : "no account: " + USER_ID_SETTING + " (a number) and " + TOKEN_SETTING + " are not set";
            return Json(new Dictionary<string, object>
            {
                { "resultCode", code == CODE_LOGIN_SUCCESS ? CODE_LOGIN_FAIL : code },
                { "suc", "false" },
                { "msg", reason },
            });
        }

        userId = long.Parse(userIdText.Trim());
        return Json(new Dictionary<string, object>
        {
            { "resultCode", code },
            { "suc", "true" },
            { "userId", userId },
            { "sdkUserID", userId.ToString() },
            { "username", userId.ToString() },
            { "sdkUsername", userId.ToString() },
            { "extension", string.Empty },
            { "token", token },
        });
    }

    private static string Json(Dictionary<string, object> fields)
    {
        return JsonSerializer.Serialize(fields);
    }

    // As UnitySendMessage: delivered at the start of the next frame, to the active object of that name.
    private static void Answer(string callback, string arg)
    {
        EngineLoop.Post(() =>
        {
            GameObject receiver = GameObject.Find(RECEIVER);
            if (receiver == null)
            {
                Debug.LogWarning("Publisher SDK: no object " + RECEIVER + " to receive " + callback);
                return;
            }
            if (arg == null)
            {
                receiver.SendMessage(callback);
            }
            else
            {
                receiver.SendMessage(callback, arg);
            }
        });
    }
}
