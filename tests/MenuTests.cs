/*
 * Drives the "base_gui_setup" scene through screen taps and checks the results: where menu anchors
 * move, which sprites and collections show, what the GUI draws, and which language is saved. xUnit
 * builds a new instance for each test, so the constructor starts every test from a fresh scene.
 * Tests that depend on saved preferences or on screen size set them first and then call Start
 * again, so the scene reads them at startup. Frames lets scene loads finish before the next tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game {
	public MenuTests() {
		Start("base_gui_setup");
	}

	[Fact]
	public void MenuButtonsMovePanelsAndBackRestoresThem() {
		Tap(512, 300);
		// The tap at (512, 300) opens a panel: three anchors come forward to z 5 or 3, while the
		// go, target and back controls drop to -30.
		Assert.Equal(new[] { 5f, 3f, 3f, -30f, -30f, -30f }, new[] { "GetMarkerScreenAnchor", "CrossAnchor", "DownloadBtnAnchor", "GOButton", "GetTarget", "BackButtonSprite" }.Select(n => At(n).z));
		// The background dims to red 0.1 while a panel is open, and back restores it to 1.
		Assert.Equal(0.1f, Get<tk2dSprite>("BG").color.r);
		Tap(512, 200);
		Assert.Equal(-9, At("MarkerAnchor").z);
		Assert.Equal(512, At("MarkerAnchor").x);
		// (960, 600) is the back button: it pushes all five panel anchors to -130 and returns the
		// three controls to -1.
		Tap(960, 600);
		Assert.All(new[] { "GetMarkerScreenAnchor", "CrossAnchor", "DownloadBtnAnchor", "MarkerAnchor", "AboutAnchor" }, n => Assert.Equal(-130, At(n).z));
		Assert.All(new[] { "GOButton", "GetTarget", "BackButtonSprite" }, n => Assert.Equal(-1, At(n).z));
		Assert.Equal(1, Get<tk2dSprite>("BG").color.r);
	}

	[Fact]
	public void AboutDrawsItsTextInTheScrollBoxWhileOpen() {
		// Opening About must log nothing that contains "Error".
		Assert.DoesNotContain("Error", Logged(() => Tap(512, 200)));
		Assert.Equal(5, At("AboutAnchor").z);
		// Exactly one box is drawn, with its rectangle followed by the asset text, and back clears
		// it.
		Assert.Equal("(x:154, y:77, width:716, height:614) " + Get<GUIScripts>("GUI").asset.text, Assert.Single(GUI.drawn));
		Tap(960, 600);
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void GoLoadsTheARLoaderAndHidesTheLanguageSettings() {
		Tap(512, 400);
		Assert.NotNull(Find("EmptyLoadAR"));
		// Two frames let the AR loader scene take over before the next tap.
		Frames(2);
		Tap(960, 720);
		Assert.NotNull(Find("EmptyLoadWelcome"));
		Frames(2);
		Assert.NotNull(Find("GUI"));
		Assert.Null(Find("LanguageAnchor"));
	}

	[Fact]
	public void LanguageMenuOpensOnEveryDeviceAndClosesOnAPick() {
		Tap(900, 720);
		tk2dCameraAnchor anchor = Get<tk2dCameraAnchor>("LanguageAnchor");
		// All four device offsets share y -64, so the menu opens to the same height on every
		// screen.
		Assert.All(new[] { anchor.offsetIphone, anchor.offsetIphone2x, anchor.offsetIpad, anchor.offsetIpad2x }, o => Assert.Equal(-64, o.y));
		Assert.Equal(new Vector3(900, -64, 0), At("LanguageAnchor"));
		// A pick at (780, 656) closes the menu, saves ARB, swaps the flag sprites and moves Title
		// to the Arabic collection.
		Tap(780, 656);
		Assert.Equal(0, At("LanguageAnchor").y);
		Assert.Equal("ARB", PlayerPrefs.GetString("language"));
		Assert.Equal(new[] { "lang_arb_on_ipad", "lang_en_off_ipad" }, new[] { SpriteName("ArabicButtonFlag"), SpriteName("EnglishButtonFlag") });
		Assert.Equal("gui_arb_data", Get<tk2dSprite>("Title").collection.name);
	}

	[Fact]
	public void WithoutTranslateHelperLanguagePicksOnlyToggleTheMenu() {
		// With no translate helper, a pick at (780, 720) only toggles the menu open to -64, and
		// the language stays EN.
		Get<GUIScripts>("GUI").translateConfig = null;
		Assert.DoesNotContain("Error", Logged(() => Tap(780, 720)));
		Assert.Equal(-64, At("LanguageAnchor").y);
		Assert.Equal("EN", TranslateConfig.currentLanguage);
	}

	[Fact]
	public void LanguageIsENByDefaultAndSavedAndHeardOnlyOnARealChange() {
		Assert.Equal("EN", PlayerPrefs.GetString("language"));
		int heard = 0;
		TranslateConfig.TranslateConfigHandler listener = language => heard++;
		TranslateConfig.OnChange += listener;
		TranslateConfig config = Get<TranslateConfig>("TranslateHelper");
		// "saved" shows whether ChangeLanguage("EN") writes anything: since EN is already current,
		// it neither saves nor raises the event.
		PlayerPrefs.SetString("language", "saved");
		config.ChangeLanguage("EN");
		Assert.Equal("saved", PlayerPrefs.GetString("language"));
		config.ChangeLanguage("ARB");
		// OnChange is static, so the listener is removed before asserting, or it would outlive
		// this test.
		TranslateConfig.OnChange -= listener;
		Assert.Equal(1, heard);
		Assert.Equal("ARB", PlayerPrefs.GetString("language"));
		// Restarting the scene must read back the saved ARB.
		Start("base_gui_setup");
		Assert.Equal("ARB", TranslateConfig.currentLanguage);
	}

	[Fact]
	public void LanguageButtonsShowTheCurrentLanguageWithTheScreensPostfix() {
		PlayerPrefs.SetString("language", "ARB");
		Start("base_gui_setup", 2048, 1536);
		Assert.Equal(new[] { "lang_arb_on_ipad2x", "lang_en_off_ipad2x" }, new[] { SpriteName("ArabicButtonFlag"), SpriteName("EnglishButtonFlag") });
	}

	[Fact]
	public void TranslatedSpriteKeepsItsNameAcrossCollections() {
		PlayerPrefs.SetString("language", "ARB");
		Start("base_gui_setup");
		Assert.Equal("gui_arb_data", Get<tk2dSprite>("Title").collection.name);
		Assert.Equal("title_ipad", SpriteName("Title"));
		// A language change through the helper with "DE" leaves Title in the Arabic collection,
		// while the English pick below changes it.
		Get<TranslateConfig>("TranslateHelper").ChangeLanguage("DE");
		Assert.Equal("gui_arb_data", Get<tk2dSprite>("Title").collection.name);
		Tap(900, 720);
		Tap(660, 656);
		Assert.Equal("gui_en_data", Get<tk2dSprite>("Title").collection.name);
		Assert.Equal("title_ipad", SpriteName("Title"));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(0, true)]
	public void LanguageSettingsAreHiddenOnlyWhenAsked(int hideLangCtrl, bool kept) {
		// Any value other than 0 removes the language menu and its flags at startup.
		PlayerPrefs.SetInt("hideLangCtrl", hideLangCtrl);
		Start("base_gui_setup");
		Assert.Equal(kept, Find("LanguageAnchor") != null);
		Assert.Equal(kept, Find("ArabicButtonFlag") != null);
	}

	[Theory]
	[InlineData(480, 320, ResolutionHelper.enPostfix.iphone2x)]
	[InlineData(640, 960, ResolutionHelper.enPostfix.iphone2x)]
	[InlineData(768, 1024, ResolutionHelper.enPostfix.ipad)]
	[InlineData(2048, 1536, ResolutionHelper.enPostfix.ipad2x)]
	[InlineData(800, 600, ResolutionHelper.enPostfix.iphone2x)]
	public void ScreenSizePicksThePostfix(int width, int height, ResolutionHelper.enPostfix postfix) {
		Start("base_gui_setup", width, height);
		Assert.Equal(postfix, ResolutionHelper.currentPostfix);
		Assert.Equal("logo_" + postfix, SpriteName("Logo"));
	}

	[Fact]
	public void SpriteNameLosesItsLastPartOnlyWhenItHasOne() {
		// The text from the last underscore on is dropped; "bg" has no underscore, so the result
		// is null.
		Assert.Equal("button_up", ResolutionHelper.ParseSpriteName("button_up_ipad"));
		Assert.Null(ResolutionHelper.ParseSpriteName("bg"));
	}

	[Fact]
	public void ResolutionOverrideMatchesOnlyTheExactSize() {
		// Both sides must match exactly, so the rotated 768x1024 fails.
		tk2dCameraResolutionOverride zoom = new tk2dCameraResolutionOverride { width = 1024, height = 768 };
		Assert.True(zoom.Match(1024, 768));
		Assert.False(zoom.Match(768, 1024));
		Assert.False(zoom.Match(1024, 769));
	}

	[Fact]
	public void ToggleButtonFlipsItsSpritesAndSendsTheNewState() {
		// The first tap turns the toggle on, shows button_down as its up sprite and dims the
		// background; a second tap reverses all three.
		Tap(100, 100);
		Assert.True(Get<UIToggleButton>("DimToggle").enabled);
		Assert.Equal("button_down", Get<tk2dButton>("DimToggle").buttonUpSprite);
		Assert.Equal(0.1f, Get<tk2dSprite>("BG").color.r);
		Tap(100, 100);
		Assert.False(Get<UIToggleButton>("DimToggle").enabled);
		Assert.Equal("button_up", Get<tk2dButton>("DimToggle").buttonUpSprite);
		Assert.Equal("button_up", SpriteName("DimToggle"));
		Assert.Equal(1, Get<tk2dSprite>("BG").color.r);
	}

	[Fact]
	public void MenuObjectsLeftBehindNoLongerHearLanguageChanges() {
		GameObject oldFlag = Find("ArabicButtonFlag"), oldTitle = Find("Title");
		// References from the first scene are kept across the reload, and the later ARB pick must
		// leave them unchanged.
		Application.LoadLevel("base_gui_setup");
		Frames(2);
		Tap(900, 720);
		Tap(780, 656);
		Assert.Equal("lang_arb_off_ipad", oldFlag.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Assert.Equal("gui_en_data", oldTitle.GetComponent<tk2dSprite>().collection.name);
	}
}
