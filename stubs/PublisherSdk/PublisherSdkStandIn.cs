// Stands in for the publisher's Android SDK (its activity, reached as UnityPlayer.currentActivity). Each
// call is recorded in Calls; the SDK answers as UnitySendMessage does: on the next frame, to the object
// named "PhoneManager", with the JSON or code its callback reads:
//   Init                -> OnInitCallback {"resultCode":InitResultCode,"msg"}
//   Login               -> OnLoginCallback {"resultCode":4,"suc":"true","userId","sdkUserID","username",
//                          "sdkUsername","extension","token"} with the account of the settings
//                          PUBLISHER_SDK_USER_ID (a number) and PUBLISHER_SDK_TOKEN; without one, or when a
//                          test sets LoginResultCode, {"resultCode":5 (or that code),"msg"}
//   LogOut              -> OnLogOutCallback()
//   Pay                 -> PayCallback {"resultCode":PayResultCode,"msg"}: unpaid (11) unless a test says so
//   ExitSDK             -> OnExitCallback("36"), the exit done
//   getMetaBooleanValue -> GetQuitMetaCallBack(MetaValue), the manifest's "1"
//   OnRealNameRegister  -> OnRealNameRegisterCallback("27"), registered
//   getInitParams       -> ParamsContentCallBack("{}"), no parameters configured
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
        public string Method;
        // The call's argument (the JSON of Pay and SubmitExtraData), null when there is none.
        public string Arg;
    }

    public static readonly List<SdkCall> Calls = new List<SdkCall>();

    public static int InitResultCode;
    // Null: success (4) when the settings hold an account, else failure (5).
    public static int? LoginResultCode;
    public static int PayResultCode;
    public static string MetaValue;

    public static readonly AndroidJavaObject Activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

    static PublisherSdkStandIn()
    {
        Reset();
        EngineLoop.OnReset += Reset;
    }

    private static void Reset()
    {
        Calls.Clear();
        InitResultCode = 1;
        LoginResultCode = null;
        PayResultCode = 11;
        MetaValue = "1";
    }

    public static List<SdkCall> CallsOf(string method)
    {
        return Calls.FindAll(c => c.Method == method);
    }

    internal static void Call(string method, object[] args)
    {
        SdkCall call = new SdkCall();
        call.Method = method;
        call.Arg = args.Length > 0 ? args[0].ToString() : null;
        Calls.Add(call);

        switch (method)
        {
            case "Init":
                Answer("OnInitCallback", Json("resultCode", InitResultCode, "msg", InitResultCode == 1 ? "init success" : "init fail"));
                break;
            case "Login":
                Answer("OnLoginCallback", LoginAnswer());
                break;
            case "LogOut":
                Answer("OnLogOutCallback", null);
                break;
            case "Pay":
                Answer("PayCallback", Json("resultCode", PayResultCode, "msg", PayResultCode == 10 ? "pay success" : "pay fail"));
                break;
            case "ExitSDK":
                Answer("OnExitCallback", "36");
                break;
            case "getMetaBooleanValue":
                Answer("GetQuitMetaCallBack", MetaValue);
                break;
            case "OnRealNameRegister":
                Answer("OnRealNameRegisterCallback", "27");
                break;
            case "getInitParams":
                Answer("ParamsContentCallBack", "{}");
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
        string userId = Environment.GetEnvironmentVariable("PUBLISHER_SDK_USER_ID");
        string token = Environment.GetEnvironmentVariable("PUBLISHER_SDK_TOKEN");
        long id;
        bool hasAccount = long.TryParse(userId, out id) && !string.IsNullOrEmpty(token);
        int code = LoginResultCode ?? (hasAccount ? 4 : 5);
        if (code != 4 || !hasAccount)
        {
            return Json("resultCode", code == 4 ? 5 : code, "suc", "false", "msg", hasAccount ? "login fail" : "no account in the settings");
        }
        return Json("resultCode", code, "suc", "true", "userId", id, "sdkUserID", userId, "username", userId, "sdkUsername", userId, "extension", string.Empty, "token", token);
    }

    private static string Json(params object[] fields)
    {
        Dictionary<string, object> json = new Dictionary<string, object>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            json[(string)fields[i]] = fields[i + 1];
        }
        return JsonSerializer.Serialize(json);
    }

    // As UnitySendMessage: delivered at the start of the next frame, to the active object of that name.
    private static void Answer(string callback, string arg)
    {
        EngineLoop.Post(() =>
        {
            GameObject receiver = GameObject.Find("PhoneManager");
            if (receiver != null)
            {
                receiver.SendMessage(callback, arg);
            }
        });
    }
}
