// Stand-in for NGUI's UIWidget (headless): the base of labels and sprites; only its height in pixels.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int height { get; set; }
}
