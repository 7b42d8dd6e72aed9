/*
 * Button handlers: one returns to the login scene through the Loading scene, and the other
 * switches back to the UI camera.
 */
using UnityEngine;


public class ReLoginScreen : MonoBehaviour
{
	public Camera uiRootCamera;
	public Camera myCamera;

	public void ReLoginClicked()
	{
		PlayerPrefs.SetString ("TO_LOAD", "LoginScene");
		PlayerPrefs.Save ();

		Application.LoadLevel ("Loading");
	}
	public void ClosePurchaseScreen()
	{
		myCamera.enabled = false;
		uiRootCamera.enabled = true;
	}
}
