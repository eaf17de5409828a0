// Stand-in for NGUI's UIAtlas (NGUI can't be had here): an atlas is art; sprites name their images in it.
using UnityEngine;

public class UIAtlas : MonoBehaviour { }
