/*
 * Shows or hides a locked overlay object on a button.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class LockedButton : MonoBehaviour
{
	public GameObject lockedBackground;

	public void lockButton()
	{
		lockedBackground.SetActive (true);
	}

	public void unlockButton()
	{
		lockedBackground.SetActive (false);
	}
}
