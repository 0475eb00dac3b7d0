/*
 * Toggles the weather menu on LeftControl+O and applies slider choices to the skybox and weather
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameOptions : MonoBehaviour {

	public GameObject weatherOptionMenu;
	public Material[] theSkyBox;
	public GameObject[] theWeather;

	private void Update()
	{
		
		if (Input.GetKey (KeyCode.LeftControl) && Input.GetKeyDown (KeyCode.O)) {
			weatherOptionMenu.SetActive (!weatherOptionMenu.activeSelf);
		}

	}


	//first menu functions

	public void getSkybox(Slider s){
		// Slider values round up, so 1.2 picks index 2.
		int c = (int)System.Math.Ceiling (s.value);
		RenderSettings.skybox = theSkyBox [c];		
	}


	public void getWeather(Slider s){
		int c = (int)System.Math.Ceiling (s.value);
		// Activates only the weather object at the chosen index and turns all others off.
		for (int i = 0; i < theWeather.Length; i++)
			theWeather [i].SetActive (i == c);
	}



}
