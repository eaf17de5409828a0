// Stand-in for NGUI's UICamera (NGUI can't be had here): the component that turns touches into the
// OnClick and OnPress messages; here the host sends those messages itself, so it holds nothing.
using UnityEngine;

public class UICamera : MonoBehaviour { }
