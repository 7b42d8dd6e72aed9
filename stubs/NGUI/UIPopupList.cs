// Stand-in for NGUI's UIPopupList (headless): its items, the chosen value, and the onChange handlers
// run (with UIPopupList.current set to the list) when the value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mSelected;

	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			UIPopupList previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}
}
