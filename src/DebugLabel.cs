/*
 * Appends text to a single GUIText reachable statically; the object survives scene loads, and the
 * last Awake sets which label is used.
 */
using UnityEngine;

public class DebugLabel : MonoBehaviour {
	public GUIText textMesh;
	private static GUIText currentTextMesh;
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
		currentTextMesh = textMesh;
	}
	
	public static void printLabel (string message) {
		currentTextMesh.text += message;
	}
}
