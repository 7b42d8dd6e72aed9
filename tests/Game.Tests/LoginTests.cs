using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
	/// <summary>
	/// Key into UnityHost.WwwHostMap: while the first test maps it to a loopback address, the login
	/// screen's requests for this host go to that port.
	/// </summary>
	const string Host = "www.sky-portal.example";

	// What Login shows under its fields (drawn with GUILayout.Label, which the stand-in does not keep).
	static string Message(Login login)
	{
		// If the private field is renamed, GetField returns null and GetValue throws
		// NullReferenceException, so every assertion that reads the message fails.
		return (string)typeof(Login).GetField("userMsg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(login);
	}

	// Presses "Login now" and steps frames until the WWW's reply has been handled (10 s at most).
	static void PressLoginAndWait(Login login)
	{
		UnityHost.ClickGui("Login now");
		UnityHost.Step();
		// The message changes as soon as the press is handled, on the very next step and before
		// any reply, so this can be checked at once.
		Assert.Equal("Connecting...", Message(login));
		// There are 1000 passes of 10 ms each, so about 10 s at most. The loop stops as soon as
		// the message is no longer "Connecting...". If no reply ever comes, the caller's next
		// Assert fails instead of the test hanging.
		for (int i = 0; i < 1000 && Message(login) == "Connecting..."; i++)
		{
			Thread.Sleep(10);
			UnityHost.Step();
		}
	}

	[Fact]
	public void LoginIsRefusedByTheSignInServerAndFailsWithoutOne()
	{
		// Port 0 asks the system for a free port. Stopping the probe frees that port, so nothing
		// listens on it until server.Start(port) opens it for the second press.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		UnityHost.WwwHostMap[Host] = "127.0.0.1:" + port;
		SignInServer server = new SignInServer();
		try
		{
			Load("LoginScene");
			Login login = Find<Login>();
			login.userName = "pilot";
			login.userPass = "secret";

			// No server: the failure message, and the GUI takes the next press (below).
			PressLoginAndWait(login);
			Assert.Equal("Connection failed, try again...", Message(login));

			server.Start(port);
			// Counts the script exceptions before the second press, so the check below shows that
			// handling the refusal raised none.
			int errors = Errors.Count;
			PressLoginAndWait(login);
			Assert.Equal(SignInServer.RefusalMessage, Message(login));
			Assert.Equal(errors, Errors.Count);
			// Extra frames give any scene change that the refusal might start time to happen,
			// before the checks show that none does.
			UnityHost.RunFrames(5);
			Assert.Equal("LoginScene", UnityHost.LoadedLevel);
			Assert.NotEqual("MainMenu", PlayerPrefs.GetString("TO_LOAD"));
			Assert.Empty(Login.aMemberListOfProducts);
		}
		finally
		{
			server.Stop();
			// The map is shared by every test in the process, and tests run one at a time.
			// Removing the entry keeps the redirect out of later tests.
			UnityHost.WwwHostMap.Remove(Host);
		}
	}

	[Fact]
	public void ReLoginScreenClosesOrOpensTheLoginScreenWhoseButtonsOpenTheSiteAndQuit()
	{
		Load("MainMenu");
		Camera ui = GameObject.Find("UI Camera").GetComponent<Camera>(), purchase = GameObject.Find("PurchaseCamera").GetComponent<Camera>();
		ui.enabled = false;
		purchase.enabled = true;
		// ClosePurchaseScreen turns each camera's enabled state back, after the test has swapped
		// them.
		Click("ClosePurchaseScreen");
		Assert.True(ui.enabled);
		Assert.False(purchase.enabled);

		Click("ReLogin");
		Assert.Equal("LoginScene", PlayerPrefs.GetString("TO_LOAD"));
		// ReLogin goes through the Loading scene with TO_LOAD set. Ten more frames are enough for
		// that scene to load the login screen.
		Assert.Equal("Loading", UnityHost.LoadedLevel);
		UnityHost.RunFrames(10);
		Assert.Equal("LoginScene", UnityHost.LoadedLevel);

		string log = Logged(() =>
		{
			Click("GoToNewUser");
			Click("GoToForgot");
		});
		Assert.Contains("OpenURL: http://www.sky-portal.example/members/signup", log);
		Assert.Contains("OpenURL: http://www.sky-portal.example/members/login", log);
		Click("CloseApplication");
		Assert.True(UnityHost.QuitRequested);
		Assert.Empty(Errors);
	}

	[Fact]
	public void LanguageSelectionListsTheLanguagesAndSetsTheChosenOne()
	{
		Localization localization = new GameObject("Localization").AddComponent<Localization>();
		// The null entry in the middle must be skipped: the popup is expected to list two
		// languages, not three.
		localization.languages = new[] { Resources.Load<TextAsset>("English"), null, Resources.Load<TextAsset>("Deutsch") };
		GameObject popup = new GameObject("Language");
		UIPopupList list = popup.AddComponent<UIPopupList>();
		// A stale item already in the list: the popup must be rebuilt, not appended to.
		list.items.Add("Old");
		popup.AddComponent<LanguageSelection>();
		UnityHost.Step();

		Assert.Equal(new[] { "English", "Deutsch" }, list.items);
		Assert.Equal("English", list.value);
		// Setting the popup's value is enough to change Localization.instance. No click is needed.
		list.value = "Deutsch";
		Assert.Equal("Deutsch", Localization.instance.currentLanguage);
		Assert.Empty(Errors);
	}
}
