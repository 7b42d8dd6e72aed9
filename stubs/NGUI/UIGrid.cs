// Stand-in for NGUI's UIGrid (headless): the component that lays out its children; no layout is drawn.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
}
