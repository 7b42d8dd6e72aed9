/*
 * Draws three fixed-position IMGUI buttons labelled for interstitial and banner actions.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	void OnGUI()
	{
		if(GUI.Button(new Rect(10,10,240,80), "Show Interstitial"))
		{
		}
		
		if(GUI.Button(new Rect(10,100,240,80), "Show Banner"))
		{
		}
		
		if(GUI.Button(new Rect(10,190,240,80), "Hide Banner"))
		{
		}
	}
}
