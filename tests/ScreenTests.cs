/*
 * Checks the extra scenes one at a time: the sponsored-ad sample GUI, the ads test, the
 * ball-and-paddle example, the test menu and LevelLoader. Immediate-mode GUI output is read from
 * GUI.LastPass, where each string gives a control's kind, quoted text and rectangle. Click sends a
 * GUI click and waits briefly so that answers to the SDK calls are already shown when the label is
 * read. Levels are driven through Engine.LoadLevel and LevelLoader, and the test checks what is
 * loaded and what is printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ScreenTests
{
	/// <summary>Clicks a GUI point and returns the Woobi sample's message label once the SDK's answers have come, a frame later.</summary>
	private static string Click(int x, int y)
	{
		// The short wait lets the callbacks arrive. The message label is the last control drawn in
		// the pass.
		Play.Do("click " + x + " " + y, "wait 0.01");
		return GUI.LastPass.Last();
	}

	[Fact]
	public void WoobiSampleButtonsGoThroughTheBridgeAndTheLabelShowsEachResult()
	{
		Play.Start("WoobiSample");
		Play.Do("wait 0.01");
		Assert.StartsWith("label \"OnInitialized\"", GUI.LastPass.Last());
		Assert.Contains("button \"Change staging..\" (30, 130, 240, 80)", GUI.LastPass);
		// Each click on the staging button flips the flag and shows its new value, and the change
		// is logged as a SetStaging call.
		Assert.Equal("label \"Staging set to True\" (30, 1240, 690, 40)", Click(100, 170));
		Assert.Equal("label \"Staging set to False\" (30, 1240, 690, 40)", Click(100, 170));
		Assert.Contains("log: Woobi: SetStaging(False)", Play.Printed);
		// Re-initialising shows the calling message at once, and OnInitialized replaces it after a
		// short wait.
		Play.Do("click 100 520");
		Assert.StartsWith("label \"Calling initialization. appId = YOUR_ANDROID_APP_ID clientId = TestClientIdUnity\"", GUI.LastPass.Last());
		Play.Do("wait 0.01");
		Assert.StartsWith("label \"OnInitialized\"", GUI.LastPass.Last());
		Assert.StartsWith("label \"OnCloseOffers\"", Click(100, 610));
		Assert.StartsWith("label \"Got 0 Offers\"", Click(350, 610));
		Assert.StartsWith("label \"OnClosePopup\"", Click(100, 700));
		Assert.StartsWith("label \"Got 0 Popups\"", Click(350, 700));
		Assert.StartsWith("label \"\"", Click(100, 790));
		Assert.Equal("log: Woobi: GetAndShowSponsoredBy(YOUR_ANDROID_APP_ID, TestClientIdUnity)", Play.Printed.Last());
		Assert.StartsWith("label \"OnClosePopup\"", Click(100, 880));
		// Sending before any sponsored-by has been fetched reports a null object. After the fetch
		// button shows the deflated details, sending succeeds and logs a campaign id that starts
		// with the app id.
		Click(100, 1060);
		Play.Do("wait 0.02");
		Assert.StartsWith("label \"SponsoredBy Object is null\"", GUI.LastPass.Last());
		Assert.Contains("accId: TestClientIdUnity\ncallback: \ncampaign: YOUR_ANDROID_APP_ID\n", Click(100, 970));
		Assert.StartsWith("label \"Sending SponsoredBy..\"", Click(100, 1060));
		Assert.StartsWith("log: Woobi: ShowSponsoredBy(YOUR_ANDROID_APP_ID, TestClientIdUnity, YOUR_ANDROID_APP_ID-", Play.Printed.Last());
		Assert.StartsWith("label \"Got Points 0\"", Click(100, 1150));

		// Text typed into the app id field is used by later calls instead of the default id.
		Play.Do("type 100 275 MyApp");
		Assert.Contains("field \"MyApp\" (30, 260, 690, 30)", GUI.LastPass);
		Click(100, 790);
		Assert.Equal("log: Woobi: GetAndShowSponsoredBy(MyApp, TestClientIdUnity)", Play.Printed.Last());
		// The log lists the app id, client id, currency, amount and the empty sixth argument. The
		// key and callback names do not appear in it.
		WoobiBridge.Upload("MyApp", "TestClientIdUnity", "key", "coins", 5, "", "onError", "onPublished");
		Assert.Equal("log: Woobi: PublishPoints(MyApp, TestClientIdUnity, coins, 5, )", Play.Printed.Last());
		Play.Do("key Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void AdsTestInitialisesWhereSupportedAndShowsItsZone()
	{
		Play.Start("AdvertTest");
		// The advertisement system is initialised on load, and the only control is a "Showing"
		// button. Clicking it logs the show request for pictureZone, which finds no ad.
		Assert.Contains("log: Advertisement initialized", Play.Printed);
		Play.Do("wait 0.1");
		Assert.Equal(new[] { "button \"Showing\" (10, 10, 200, 200)" }, GUI.LastPass);
		Play.Do("click 100 100");
		Assert.Equal(new[] { "log: Showing", "log: Advertisement.Show pictureZone (no ad)" }, Play.Printed.Skip(Play.Printed.Count - 2));
	}

	[Fact]
	public void BallExampleKeepsSpeedScoresTargetsEndsOnTheFloorAndMovesThePaddle()
	{
		Play.Start("GAExample");
		var ball = GameObject.Find("Ball").GetComponent<Rigidbody>();
		var middle = GameObject.Find("Target2").GetComponent<Rigidbody>();
		Play.Do("wait 0.2");
		// The ball keeps a speed of 3 both before and after hitting things. The middle target
		// spins with positive z and shows yellow until it is hit.
		Assert.Equal(3, ball.velocity.magnitude, 3);
		Assert.True(middle.angularVelocity.z > 0);
		Assert.EndsWith(" yellow", Play.Seen("shape Target2"));
		Assert.Contains("label \"Score: 0\" (10, 10, 200, 30)", GUI.LastPass);

		Play.Do("wait 0.4");
		// The first hit scores 10, turns the target green and leaves the wall gray and the floor
		// red. The target's spin stays the same for the next 0.3 s, and the target is yellow again
		// after a further 0.3 s.
		Assert.Contains("label \"Score: 10\" (10, 10, 200, 30)", GUI.LastPass);
		Assert.EndsWith(" green", Play.Seen("shape Target2"));
		Assert.EndsWith(" gray", Play.Seen("shape LeftWall"));
		Assert.EndsWith(" red", Play.Seen("shape Floor"));
		float spin = middle.angularVelocity.z;
		Play.Do("wait 0.3");
		Assert.Equal(spin, middle.angularVelocity.z);
		Play.Do("wait 0.3");
		Assert.EndsWith(" yellow", Play.Seen("shape Target2"));
		Assert.Equal(3, ball.velocity.magnitude, 3);

		// Holding the horizontal axis at 1 for 0.5 s moves the paddle to x 1.4–1.6, with the
		// marker kept exactly 0.5 above it.
		Play.Do("axis Horizontal 1", "wait 0.5");
		var paddle = GameObject.Find("Paddle").transform.position;
		Assert.InRange(paddle.x, 1.4f, 1.6f);
		Assert.Equal(paddle + new Vector3(0, 0.5f, 0), GameObject.Find("Marker").transform.position);

		Play.Do("wait 1");
		// Unity's overloaded == reports a destroyed object as null, so this shows the ball was
		// removed once it reached the floor. Its 10 points become the high score.
		Assert.True(ball == null);
		Assert.Contains("label \"High Score: 10\" (10, 40, 200, 30)", GUI.LastPass);
	}

	[Fact]
	public void TestMenuButtonsLoadTheirLevelsAndTheLocationTextShowsTheStoredLocation()
	{
		Play.Start(null);
		// The location is stored before TestMenu loads, so the Location text shows it on the first
		// pass.
		PlayerPrefs.SetString("Location", "Lab");
		Engine.LoadLevel("TestMenu");
		Play.Do("wait 0.1");
		Assert.Equal("text Location \"Lab\"", Play.Seen("text Location"));
		Assert.Contains("button \"Main Menu\" (0, 576, 720, 128)", GUI.LastPass);
		Play.Do("click 360 640");
		Assert.Equal(new[] { "MainMenu" }, Engine.LoadedLevels);

		Engine.LoadLevel("TestMenu");
		Play.Do("wait 0.1");
		Assert.Contains("button \"Play\" (300.7, 775.5, 118.5, 59.3)", GUI.LastPass);
		Play.Do("click 360 800");
		Assert.Equal(new[] { "MainScene" }, Engine.LoadedLevels);
	}

	[Fact]
	public void LevelLoaderLoadsTheLoadingSceneThenTheLevelAFrameLaterBothOnTop()
	{
		Play.Start("TestMenu");
		// The first frame adds LoadingScene on top of TestMenu, and the next frame adds the
		// requested level as well. By then the LevelLoader object is gone.
		LevelLoader.Load("MainMenu");
		Engine.Frame();
		Assert.Equal(new[] { "TestMenu", "LoadingScene" }, Engine.LoadedLevels);
		Assert.NotNull(GameObject.Find("Loading"));
		Engine.Frame();
		Assert.Equal(new[] { "TestMenu", "LoadingScene", "MainMenu" }, Engine.LoadedLevels);
		Assert.Null(GameObject.Find("LevelLoader"));
	}
}
