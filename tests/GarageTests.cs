/*
 * Walks the garage from a fresh start, where car 0 is owned and selected with no money, then earns
 * money by winning level1 to buy car 1, and checks the camera's idle orbit, its pause after a
 * touch and its pinch zoom.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The garage, its money, and the orbiting camera.
/// </summary>
public class GarageTests : Play {

	[Fact]
	public void GarageBrowsesBuysAndSelectsCars () {

		Menu();

		string screen = Do("click Garage");

		Assert.Contains("  Car0", screen);
		Assert.Contains("Money \"0\"", screen);
		Assert.Contains("Selected \"SELECTED\"", screen);

		screen = Do("click Next");

		Assert.Contains("  Car1", screen);
		Assert.Contains("Price \"1000\"", screen);
		Assert.Contains("Buy [button]", screen);
		Assert.Contains("\nLock", screen);

		Assert.Contains("  Car0", Do("click Prev"));
		// The three cars wrap around: Prev from Car0 shows Car2, and Next from Car2 shows Car0
		// again.
		Assert.Contains("  Car2", Do("click Prev"));
		Assert.Contains("  Car0", Do("click Next"));

		Assert.Contains("DialogNoMoney", Do("click Next", "click Buy"));

		Assert.Contains("== menu", Do("click OK", "click Exit"));

		int money = Number(EarnMoney(), "Money");

		Assert.Contains("DialogBuying", Do("click Next", "click Buy"));

		screen = Do("click Yes");

		Assert.Equal(money - 1000, Number(screen, "Money"));
		Assert.Contains("Selected \"SELECTED\"", screen);
		Assert.DoesNotContain("\nLock", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCarIndex"));

		Assert.Contains("Select [button]", Do("click Prev"));
		Assert.Contains("Selected \"SELECTED\"", Do("click Select"));
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedCarIndex"));

		// Restarting keeps the saved prefs, so the purchase and the money survive.
		Restart();

		Menu();

		screen = Do("click Garage", "click Next");

		Assert.Contains("Select [button]", screen);
		Assert.Equal(money - 1000, Number(screen, "Money"));

		Assert.Contains("== menu", Do("key Escape"));
	}

	[Fact]
	public void CameraSpinsUntilTouchedAndPinches () {

		Menu();

		string screen = Do("click Garage");

		Assert.NotEqual(Place(screen, "camera"), Place(Do("wait 0.5"), "camera"));

		float[] touched = Place(Do("touch 5 0"), "camera");

		// A touch freezes the orbit for a while: still after 4 s, moving again by 5.5 s.
		Assert.Equal(touched, Place(Do("wait 4"), "camera"));
		Assert.NotEqual(touched, Place(Do("wait 1.5"), "camera"));

		// Distance is to the origin, compared at one decimal place; each pinch of 50 shifts it by
		// 0.25, nearer for negative values and farther for positive.
		Assert.Equal(1f, Distance(Place(Do("pinch -50"), "camera"), new float[3]), 1);
		Assert.Equal(0.5f, Distance(Place(Do("pinch -50", "pinch -50"), "camera"), new float[3]), 1);
		Assert.Equal(1.5f, Distance(Place(Do("pinch 50", "pinch 50", "pinch 50", "pinch 50"), "camera"), new float[3]), 1);
	}
}
