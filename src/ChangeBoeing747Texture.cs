/*
 * Shows one of two textures on every material in materialBoeing, with a matching flag sprite, and
 * keeps the choice in PlayerPrefs. The sprite and label are visible only while aircraft index 4 is
 * selected in the main menu.
 */
using UnityEngine;

public class ChangeBoeing747Texture : MonoBehaviour {
	public Material[] materialBoeing;
	public Texture2D china;
	public Texture2D malasia;
	private int indice;
	private UISprite sprite;
	public GameObject label;
	// Use this for initialization
	void Start () {
		sprite = this.gameObject.GetComponent<UISprite>();
		// A missing key reads as 0, so the Malaysia texture is the default; any other stored value
		// besides 0 or 1 changes nothing.
		indice = PlayerPrefs.GetInt("BOEING747_TEXTURE");
		if (indice == 0) {
			changeToMalasia();
		}
		if (indice == 1) {
			changeToChina();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (MainMenuController.currentAircraftIndex == 4) {
			sprite.enabled = true;
			label.SetActive(true);
		}
		else {
			sprite.enabled = false;
			label.SetActive(false);
		}
	}
	
	public void changeTexture(){
		// A 1 becomes 0 and any other value becomes 1; saving it lets Start restore the same
		// texture later.
		indice = (indice == 1) ? 0:1;
		PlayerPrefs.SetInt("BOEING747_TEXTURE",indice);
		if (indice == 0) {
			changeToMalasia();
		}
		if (indice == 1) {
			changeToChina();
		}
	}
	
	private void changeToMalasia(){
		foreach(Material material in materialBoeing) {
			material.mainTexture = malasia;
		}
		sprite.spriteName = "FlagMalaysia";
	}
	
	private void changeToChina(){
		foreach(Material material in materialBoeing) {
            material.mainTexture = china;
        }
		sprite.spriteName = "FlagChina";
	}
}
