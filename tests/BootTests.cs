/*
 * Checks the start-up chain: Init loading Welcome, the first touch on the welcome screen, each
 * loader reaching its next scene, and the video scene handing back to the welcome loader.
 */
using UnityEngine;
using Xunit;

public class BootTests : Game {
	[Fact]
	public void InitLoadsWelcome() {
		// With the levels cleared, a recording lambda for Welcome shows which level Init asks for
		// without building it.
		Engine.Clear();
		Engine.Levels.Clear();
		string asked = null;
		new GameObject("Init").AddComponent<Init>();
		Engine.Levels["Welcome"] = () => asked = "Welcome";
		Engine.RunFrame();
		Assert.Equal("Welcome", asked);
	}

	[Fact]
	public void ExampleBootsToTheMenu() {
		Start("Init");
		Assert.NotNull(Find("TouchToCont"));
		// The tap leaves the welcome screen, and one frame later the menu's GUI holds its about
		// asset.
		Tap(10, 10);
		Assert.Null(Find("TouchToCont"));
		Frames();
		Assert.Equal("about", Get<GUIScripts>("GUI").asset.name);
	}

	[Fact]
	public void FirstTouchLoadsTheWelcomeLoaderAndLaterTouchesNothingMore() {
		Start("Welcome");
		Touch(10, 10);
		Assert.NotNull(Find("EmptyLoadWelcome"));

		// Without that scene the welcome screen stays, and only the first touch asks for it.
		Start("Welcome");
		Engine.Levels.Remove("EmptyLoadWelcome");
		string log = Logged(() => { Tap(10, 10); Tap(10, 10); });
		Assert.Single(log.Split('\n'), line => line == "go via locktouch");
	}

	[Theory]
	[InlineData("EmptyLoadWelcome", "GUI")]
	[InlineData("EmptyLoadAR", "ImageTarget")]
	[InlineData("EmptyLoadVideo", "VideoControll")]
	public void LoaderLoadsItsNextScene(string loader, string nextSceneObject) {
		// The value is set before the loader runs, so the check shows that only the video loader
		// clears it.
		PlayerPrefs.SetInt("hideLangCtrl", 1);
		Start(loader);
		Assert.NotNull(Find(nextSceneObject));
		Assert.Equal(loader == "EmptyLoadVideo" ? 0 : 1, PlayerPrefs.GetInt("hideLangCtrl"));
	}

	[Fact]
	public void VideoPlaysOneFrameLaterThenLoadsTheWelcomeLoader() {
		// The movie plays on the frame after the scene is built, not while it is being built.
		Assert.DoesNotContain("T86_Iphone4_Edit.mp4", Logged(() => Start("video")));
		Assert.Contains("Playing movie T86_Iphone4_Edit.mp4", Logged(() => Frames()));
		Assert.NotNull(Find("EmptyLoadWelcome"));
	}
}
