/*
 * Switches global fog to enableFog only while this camera renders, then restores the prior value.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof (Camera))]
[AddComponentMenu("Rendering/Fog Layer")]
public class FogCamera : MonoBehaviour
{
	public bool enableFog = true;
	private bool revertFogState = false;

	public void OnPreRender()
	{
		// Captured before overriding so OnPostRender can restore it.
		revertFogState = RenderSettings.fog;
		RenderSettings.fog = enableFog;
	}

	public void OnPostRender()
	{
		RenderSettings.fog = revertFogState;
	}
}
