using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class Resource_Server
{
    public static class ChannelSetId
    {
        public static int GAEM_CENTER;
        public static int GOOGLE;
    }
}
