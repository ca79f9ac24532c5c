using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class UI_FeedbackPanel : MonoBehaviour
{
    public bool isStaterPackBuying;
    public GameObject m_pBlackBack;
    public GameObject m_pOkCancelPanel;
    public GameObject m_pOkPanel;
    public void CloseLoadingPanel() { }
    public void CloseStarerPackage() { }
    public void OpenImgOkPanel(string p0, string p1, string p2, UI_ImgOk.State Normal) { }
    public void OpenLoadingPanel(string str) { }
    public void OpenOkCancelPanel(string str, UI_OkCancel.State state, bool isImg, object p3) { }
    public void OpenOkPanel(string str, UI_Ok.State state) { }
}
