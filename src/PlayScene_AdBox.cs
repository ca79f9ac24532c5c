using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class PlayScene_AdBox : MonoBehaviour
{
    public int m_iAdBuffPackId;
    public void CloseBox() { }
}
