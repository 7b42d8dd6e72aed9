using UnityEngine;
using Xunit;

public class SplashTests : GameTest
{
	[Fact]
	public void FirstLaunchGrantsPointsAndGasOnceAndGoesToTheTutorialLaterLaunchesToTheMenu()
	{
		Load("Splash");
		UnityHost.RunSeconds(1.1f);
		Assert.Equal(500m, Unibiller.GetCurrencyBalance("F.S. Points"));
		Assert.Equal(10m, Unibiller.GetCurrencyBalance("Gas"));
		UnityHost.RunFrames(10);
		Assert.Equal("Tutorial", UnityHost.LoadedLevel);

		Unibiller.DebitBalance("Gas", 4);
		UnityHost.Reset(Folder);   // the next launch: what was saved is read back
		Load("Splash");
		UnityHost.RunSeconds(1.1f);
		Assert.Equal(6m, Unibiller.GetCurrencyBalance("Gas"));
		UnityHost.RunFrames(10);
		Assert.Equal("MainMenu", UnityHost.LoadedLevel);

		Click("ButtonChangeWeather");
		Click("ButtonChangeWeather");   // rain, with no flight: saved as the game quits
		Click("ButtonQuit");
		UnityHost.Reset(Folder);
		Assert.Equal(TimeOfTheDay.WHEATER_RAINING, PlayerPrefs.GetInt(MissionCreator.WEATHER));
	}
}
