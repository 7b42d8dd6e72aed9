/*
 * Every 3 s, sets toChange's sprite name to the next index below qtde. For example, with qtde 3 it
 * goes "1", "2", "0", "1". openURL opens a web page.
 */
using UnityEngine;

public class GifScript : MonoBehaviour {
	public GameObject banner;
	public UISprite toChange;
	public int qtde;

	int indice;

	// Use this for initialization
	void Start () {
		InvokeRepeating("gif",3.0f,3.0f);
	}
	
	void gif(){
		indice++;
		indice = indice < qtde ? indice : 0;
		
		toChange.spriteName = ""+indice;
	}
	
	public void openURL(){
		Application.OpenURL("http://www.game-site.example/mobile.html");
	}
}
