/*
 * On start, looks up the mission's final airport through MissionCreator and puts
 * airportGPSIconTexture on the scene object named "Icon " plus that airport's name.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class IconGPSController : MonoBehaviour
{
    public Texture2D airportGPSIconTexture;

	void Start ()
	{
		MissionCreator missionCreator = FindObjectOfType<MissionCreator> ();
		String iconName = "Icon " + missionCreator.getAirportFinal ().name;
		GameObject icon = GameObject.Find (iconName);
		icon.renderer.material.mainTexture = airportGPSIconTexture;
	}
}
