using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class UISprite : MonoBehaviour
{
    public float alpha;
    public UIAtlas atlas;
    public Color color;
    public float fillAmount;
    public int height;
    public string spriteName;
    public void MakePixelPerfect() { }
}
