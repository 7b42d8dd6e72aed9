using UnityEngine;

/// <summary>
/// The flight's weather. MissionCreator and MissionTutorial set it; CloudManager and Turbulence
/// read it. The values follow MissionCreator.Methereology: 0 clear sky up to 3 thunderstorm.
/// </summary>
public class TimeOfTheDay
{
	public const int WHEATER_CLEAR_SKY = 0;
	public const int WHEATER_SOME_CLOUDS = 1;
	public const int WHEATER_RAINING = 2;
	public const int WHEATER_THUNDER_STORM = 3;

	public static int wheater = WHEATER_CLEAR_SKY;
}
