/*
 * Steps through the start scene, the menu, level select and loading as a fresh player would,
 * checking scene timings, the links each menu button opens, quitting, and which level the loading
 * scene sends the player to.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The start scene, the menu, the loading screen and level select.
/// </summary>
public class StartTests : Play {

	[Fact]
	public void StartSavesVersionCodeThenLoadsMenu () {

		Assert.Equal(1, PlayerPrefs.GetInt("VersionCode"));

		// The start scene gives way to the menu between 4.8 s and 5.1 s.
		Assert.Contains("== start", Do("wait 4.8"));

		Assert.Contains("== menu", Do("wait 0.3"));
	}

	[Fact]
	public void MenuShowsButtonsInTurnAndOpensLinks () {

		string screen = Do("wait 5.1");

		foreach (string name in new string[] { "Play", "FreeRide", "Garage", "Exit", "Rate" }) {

			Assert.DoesNotContain(name + " [", screen);

			// The buttons appear one at a time, 0.25 s apart, in this order.
			screen = Do("wait 0.25");

			Assert.Contains(name + " [", screen);
		}

		Assert.Contains("Vk [button]", screen);
		Assert.Contains("Fb [button]", screen);

		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.drift", Do("click Rate"));
		Assert.Contains("OpenURL https://vk.com/example", Do("click Vk"));
		Assert.Contains("OpenURL https://example.com/games", Do("click More"));

		// Fb has no link set, so it prints a notice and opens nothing.
		screen = Do("click Fb");

		Assert.Contains("FB Link not defined", screen);
		Assert.DoesNotContain("OpenURL", screen);

		Assert.Contains("Quit", Do("click Exit"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuLoadsFreeRideAndGarage () {

		Menu();

		Assert.Contains("GET 999 999 drift points to WIN", Do("click FreeRide"));

		Assert.Contains("== menu", Do("click Pause", "click MainMenu"));

		Assert.Contains("== garage", Do("wait 1.5", "click Garage"));
	}

	[Fact]
	public void LoadingLoadsSavedLevelOrMenuAndWaitsForAds () {

		Menu();

		Assert.Contains("== loading", Do("click FreeRide", "click Pause", "click Restart"));

		// Nothing is saved under playerLevel yet.
		Assert.Contains("== menu", Do("wait 5.1"));

		Do("wait 1.5", "click Play", "click level1", "send Loader WaitAds true");

		// With WaitAds on, loading holds even after 10 s; once it is off, the level loads between
		// 2 s and 2.2 s later.
		Assert.Contains("== loading", Do("wait 10"));

		Do("send Loader WaitAds false");

		Assert.Contains("== loading", Do("wait 2"));

		Assert.Contains("== level1", Do("wait 0.2"));
	}

	[Fact]
	public void LevelSelectOpensLevel2OnceLevel1IsComplete () {

		Menu();

		string screen = Do("click Play");

		Assert.Contains("level2 [button, can't be pressed]", screen);
		Assert.Contains("  Lock", screen);

		Assert.Contains("level2 can't be pressed", Do("click level2"));

		Assert.Contains("== level1", Do("click level1", "wait 5.1"));

		// Marking level1 complete unlocks level2, seen once level select is opened again.
		PlayerPrefs.SetInt("level1Complete", 1);

		screen = Do("click Pause", "click MainMenu", "wait 1.5", "click Play");

		Assert.Contains("level2 [button]", screen);
		Assert.DoesNotContain("Lock", screen);

		// Level2's target adds 0.5 km of distance to its points.
		Assert.Contains("GET 01 000 drift points and drive 0.5 km to WIN", Do("click level2", "wait 5.1"));
	}
}
