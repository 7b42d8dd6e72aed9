// Stand-in for NGUI's UIButton (headless): on the "OnClick" message its object receives, it runs the
// click handlers wired to it (in a scene, as NGUI's inspector does).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}
