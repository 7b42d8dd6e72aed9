/*
 * Loads the scene named in the PlayerPrefs key "TO_LOAD", or MainMenu when that is empty, without
 * blocking. Each frame it shows progress as a percent label, a bar stretched along x and a
 * spinning icon. The banner is hidden and a garbage collection is forced half a second in.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour {

	public static string SceneToLoad = string.Empty;

	public TextMesh completion;
	//Debug
	public TextMesh completionCena;
	/// <summary>
	/// Static, so the debug trail keeps growing across every load in the session.
	/// </summary>
	public static string debugger = string.Empty;

	public GameObject completionBar;
	private float percent;
	
	private static float lastPercent;

	public Transform ajaxLoading;

	public float maxXScale = 32f;

	IEnumerator Start() {
		TGMediation.HideBanner ();
		Invoke ("Garbage", 0.5f);

		lastPercent = 0;
		LoadingScene.SceneToLoad = PlayerPrefs.GetString ("TO_LOAD");
		if(LoadingScene.SceneToLoad == null || LoadingScene.SceneToLoad == string.Empty) {
			LoadingScene.SceneToLoad = "MainMenu";
		}

		if (completionCena != null) {
			debugger = debugger + "->" + LoadingScene.SceneToLoad;
			completionCena.text = debugger;
		}

		AsyncOperation operation = Application.LoadLevelAsync(LoadingScene.SceneToLoad);
		while (!operation.isDone) {
			percent = operation.progress;

			//No permite que Rollback a porcentajes más bajos
			percent = percent < lastPercent ? lastPercent : percent;

			completion.text = " " + (int)(percent * 100) + " %";

			// Bar width follows progress, e.g. maxXScale 32 at 0.5 gives an x scale of 16.
			float actualScale = maxXScale * percent;
			completionBar.transform.localScale = new Vector3(actualScale, 1.5f, 1);
			lastPercent = percent;

			// Rotation per frame grows with progress, up to 3.6 degrees per frame at full
			// progress.
			ajaxLoading.Rotate (Vector3.forward * percent * (-3.6f));

			yield return null;
		}

		yield return operation;
	}

	private void Garbage () {
		System.GC.Collect ();
	}
}
