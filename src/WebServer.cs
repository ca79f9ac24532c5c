using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class WebServer
{
    public static WebServer Instance;
    public bool GetIsRequesting() { return default; }
    public void SetServerDomain(string p0) { }
    public void StartWebRequest(string p0, Dictionary<string, object> data, bool p2, WebServer.RequestData.Type Play) { }
    public class RequestData
    {
        public enum Type
        {
            Play,
            Auth,
            Open,
        }
    }
}
