using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void InitLoadsWelcome() {
		Engine.Clear();
		string asked = null;
		new GameObject("Init").AddComponent<Init>();
		Engine.SceneLoader = name => { asked = name; return true; };
		Engine.RunFrame();
		Assert.Equal("Welcome", asked);
	}

	[Fact]
	public void ExampleBootsToTheMenu() {
		Game.Start("Init");
		Assert.NotNull(Game.Find("TouchToCont"));
		Game.Tap(10, 10);
		Assert.Null(Game.Find("TouchToCont"));
		Game.Frames(1);
		Assert.NotNull(Game.Get<GUIScripts>("GUI"));
		Assert.Equal("about", Game.Get<GUIScripts>("GUI").asset.name);
	}
}
