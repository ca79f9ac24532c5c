using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class CsvManager
{
    public void Destroy() { }
    public void LoadCsvData() { } // PENDING W2
    public static CsvManager GetInst() { return default; }
}
