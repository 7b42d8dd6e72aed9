/*
 * Drives the tutorial scene on the simulated host, frame by frame and second by second, and checks
 * what it shows and what static state it leaves behind. Input is fed straight to the scene: press
 * and drag messages on the throttle lever, a fake touch, and a fake device acceleration. The
 * aircraft is also moved by hand to pass the altitude checks. Each test waits out the timed steps
 * and checks the tutorial's labels and arrows. It ends once "TO_LOAD" names the main menu and, ten
 * frames later, the main menu is the loaded level.
 */
using UnityEngine;
using Xunit;
using static UnityEngine.UnityHost;

public class TutorialTests : GameTest
{
	// A finger on the throttle lever, dragged up that many pixels in a frame, then lifted.
	static void DragLever(float pixels)
	{
		GameObject lever = GameObject.Find("Throttle");
		lever.SendMessage("OnPress", true);
		lever.SendMessage("OnDrag", new Vector2(0, pixels));
		// A moved touch is reported for this frame, so the press counts as exactly one hit; after
		// the release the count is back to 0.
		SetTouches(new Touch { phase = TouchPhase.Moved });
		Step();
		Assert.Equal(1, JoystickController.hitCount);
		// The release gets a frame of its own, so the next drag starts from a lifted finger.
		lever.SendMessage("OnPress", false);
		Step();
	}

	[Fact]
	public void TutorialStepsRunFromThrottleToLandingThenGoToTheMainMenu()
	{
		// Statics outlive a test, so the throttle starts from 0. The two drags then add up to 105
		// + 15 = 120 of the lever's 150 pixels, which is 0.8.
		ThrottleController.actualThrottle = 0;
		MissionGenerator.lstMissionPlanes = null;   // the file's order (the menu reorders it)
		Load("Tutorial");
		MissionTutorial tutorial = Find<MissionTutorial>();
		Aircraft aircraft = Find<Aircraft>();
		Assert.True((aircraft.transform.position - new Vector3(1000, 1, 0)).magnitude < 0.01f);   // Bayport, runway 27
		Assert.True(MissionTutorial.isOnTutorial && JoystickController.blockFadeOut);
		Assert.Equal(1, TimeOfTheDay.wheater);

		RunSeconds(4.3f);
		Assert.False(tutorial.lblWelcome.enabled);
		Assert.Equal("Accelerate your Aircraft", tutorial.lblTitle.text);
		DragLever(105);   // 0.7 of the lever's height: only above 0.7 ends the step
		// 105 pixels is exactly 0.7, not above it, so the step stays open and the hand hint
		// appears.
		RunSeconds(6);
		Assert.True(tutorial.sptHand.gameObject.activeSelf);
		DragLever(15);
		Assert.Equal(0, JoystickController.hitCount);
		Assert.Equal(0.8f, ThrottleController.actualThrottle, 3);
		// 700 + 2000 × 0.8 gives 2300 RPM.
		Assert.Equal(700 + 2000 * 0.8f, aircraft.GetComponentInChildren<Engine>().GetRPM(), 1);
		Transform model = aircraft.transform.FindChild("Model");
		Assert.Equal(0.08f, model.FindChild("ThrottleLever").localPosition.z, 3);
		RunSeconds(5.1f);
		Assert.Equal("Going up", tutorial.lblTitle.text);
		Assert.True(tutorial.ArrowDown.activeSelf);
		SetAcceleration(new Vector3(0.5f, -2, 0));   // the device tilted right and back
		Step();
		// The y tilt of -2 comes out as -1 on the axis, while x passes through at 0.5.
		Assert.Equal(new Vector2(0.5f, -1), JoystickManche.axis);
		Assert.Equal(22.5f, model.FindChild("Yoke").localEulerAngles.z, 3);
		Assert.Equal(-0.1f, model.FindChild("Yoke").localPosition.z, 3);
		// 6 m is 19.7 ft. One more metre, 7 m or about 23 ft, finishes the step.
		aircraft.transform.position += Vector3.up * 6;   // 19.7 ft: not yet
		RunSeconds(1);
		Assert.True(tutorial.ArrowDown.activeSelf);
		aircraft.transform.position += Vector3.up;
		RunSeconds(0.5f);
		Assert.Equal("Great takeoff!", tutorial.lblNiceJob.text);
		RunSeconds(5.1f);
		Assert.Equal("To go right, tilt your device right.", tutorial.lblDescription.text);
		Assert.True(tutorial.ArrowRight.activeSelf);
		RunSeconds(5.6f);
		Assert.Equal("To go left, tilt your device left.", tutorial.lblDescription.text);
		Assert.True(tutorial.ArrowLeft.activeSelf);
		RunSeconds(4.6f);
		Assert.Equal("Nice controls!", tutorial.lblNiceJob.text);
		RunSeconds(8.1f);
		Assert.Equal("Going down and landing", tutorial.lblTitle.text);
		Assert.True(tutorial.ArrowUp.activeSelf);
		RunSeconds(9.6f);
		Assert.Equal("Nice! Now, you are ready to flight!", tutorial.lblNiceJob.text);
		RunSeconds(5.1f);
		// The flags are cleared and the next level is named before the load itself, which follows
		// within ten frames.
		Assert.Equal("MainMenu", PlayerPrefs.GetString("TO_LOAD"));
		Assert.False(MissionTutorial.isOnTutorial || JoystickController.blockFadeOut);
		RunFrames(10);
		Assert.Equal("MainMenu", LoadedLevel);
		Assert.Empty(Errors);
	}

	[Fact]
	public void ACrashDuringTheTutorialEndsItInTheMainMenu()
	{
		Load("Tutorial");
		Aircraft aircraft = Find<Aircraft>();
		aircraft.transform.position += Vector3.up * 10;
		RunSeconds(0.5f);
		WheelCollider wheel = aircraft.GetComponentInChildren<WheelCollider>();
		// With a wheel on the ground the collision counts as a landing, so the scene stays on
		// "Tutorial".
		wheel.isGrounded = true;
		aircraft.gameObject.SendMessage("OnCollisionEnter", new Collision());   // a landing: no crash
		RunSeconds(0.2f);
		Assert.Equal("Tutorial", LoadedLevel);
		wheel.isGrounded = false;
		aircraft.gameObject.SendMessage("OnCollisionEnter", new Collision());   // no wheel on the ground
		// After a crash the scene takes about ten seconds before it names the main menu.
		RunSeconds(10.2f);
		Assert.Equal("MainMenu", PlayerPrefs.GetString("TO_LOAD"));
		Assert.False(MissionTutorial.isOnTutorial);
		RunFrames(10);
		Assert.Equal("MainMenu", LoadedLevel);
	}
}
