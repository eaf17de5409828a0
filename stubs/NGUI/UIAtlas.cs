// Stand-in for NGUI's UIAtlas (NGUI can't be had here): an atlas is art; its sprites are names only.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UISpriteData
{
    public string name = "Sprite";
    public int width, height;
}
