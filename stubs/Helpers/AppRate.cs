// Stand-in for the AppRate store-rating prompt (headless): asking for a rating is only logged.
using UnityEngine;

public class AppRate : MonoBehaviour
{
	/// <summary>The AppRate of the scene, made on a new object if there is none.</summary>
	public static AppRate SharedInstance()
	{
		AppRate appRate = FindObjectOfType<AppRate>();
		if (appRate == null)
			appRate = new GameObject("AppRate").AddComponent<AppRate>();
		return appRate;
	}

	public void AskForRate()
	{
		Debug.Log("AppRate: ask for rate");
	}
}
