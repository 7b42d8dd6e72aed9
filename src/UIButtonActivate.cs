using UnityEngine;

/// <summary>
/// Simple script that sets the active state of the specified game object to the desired value.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// A missing target is ignored. The same state is applied on every click, not toggled.
		if (target != null)
			NGUITools.SetActive(target, state);
	}
}
