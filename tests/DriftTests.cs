/*
 * Plays level1 and level2 through typed drive and wait commands and reads the printed screen to
 * check how slide points build, bank into the sum once a slide ends, drop on a crash, and settle
 * the win or loss and its pay.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Drift scoring, crashes, distance, and the win and loss that follow.
/// </summary>
public class DriftTests : Play {

	/// <summary>
	/// Every test begins at the menu with all its buttons shown.
	/// </summary>
	public DriftTests () {

		Menu();
	}

	[Fact]
	public void SlideBanksPointsAfterHoldAndBlinksSum () {

		Level("level1");

		// Rate 3 at 105 km/h: (0 + 3 + 1) x 50 a second.
		string screen = Do("drive 105 80 2");

		Assert.Contains("Rate \"x 3\"", screen);
		Assert.Contains("DriftValue \"+", screen);
		Assert.Equal("0", Text(screen, "DriftSumValue"));

		// The sum text vanishes from some frames while it blinks; 40 waits of 0.03 s cover 1.2 s.
		bool blinked = false;

		for (int i = 0; i < 40; i++) {

			screen = Do("wait 0.03");

			blinked |= !screen.Contains("DriftSumValue \"");
		}

		Assert.True(blinked);
		// 200 points a second for 2 s makes 400, banked only after the slide has ended.
		Assert.InRange(Number(screen, "DriftSumValue"), 390, 400);
		Assert.DoesNotContain("Rate \"", screen);
	}

	[Fact]
	public void ShortAndStraightRunsScoreNothing () {

		Level("level1");

		// 0.06 s at 200 a second would be 12 points, yet a slide that short does not count; 0.13 s
		// gives 26.
		Assert.DoesNotContain("DriftValue", Do("drive 105 80 0.06"));
		Assert.Equal("0", Text(Do("wait 1"), "DriftSumValue"));

		Assert.Contains("DriftValue \"+26\"", Do("drive 105 80 0.13"));
		Assert.Equal("26", Text(Do("wait 1"), "DriftSumValue"));

		Do("drive 105 0 2");

		Assert.Equal("26", Text(Do("wait 1"), "DriftSumValue"));
	}

	[Fact]
	public void CrashDropsRunningPointsOnly () {

		Level("level1");

		Do("drive 105 80 1");

		int banked = Number(Do("wait 1"), "DriftSumValue");

		// A hit during a slide drops that slide's points but keeps what was already banked, for
		// both kinds of hit.
		Do("drive 105 80 1", "hit World");

		Assert.Equal(banked, Number(Do("wait 1"), "DriftSumValue"));

		Do("drive 105 80 1", "hit TrafficCar");

		Assert.Equal(banked, Number(Do("wait 1"), "DriftSumValue"));
	}

	[Fact]
	public void Level2IsWonOnlyAfterItsDistance () {

		PlayerPrefs.SetInt("level1Complete", 1);

		Level("level2");

		// About 1400 points passes the 1000 target, but only about 0.2 km is covered, so there is
		// no result yet.
		Do("drive 105 80 7");

		string screen = Do("wait 2");

		Assert.True(Number(screen, "DriftSumValue") > 1000);
		Assert.InRange(float.Parse(Text(screen, "DistanceValue")), 0.15f, 0.25f);
		Assert.DoesNotContain("GameOver", screen);

		Do("drive 105 0 12");

		Assert.Contains("\nWin", Do("wait 1.5"));
	}

	[Fact]
	public void WinPaysAndOpensNextLevel () {

		Level("level1");

		Do("drive 120 80 9");

		string screen = Do("wait 2");

		int sum = Number(screen, "DriftSumValue");

		Assert.Contains("\nWin", screen);
		Assert.Equal(sum, Number(screen, "Points"));
		// Money is 60% of the points, rounded down by integer division: 1234 points give 740.
		Assert.Equal(sum * 6 / 10, Number(screen, "Money"));

		Assert.Equal(sum * 6 / 10, Number(Do("click MainMenu", "wait 1.5", "click Garage"), "Money"));

		Assert.Contains("level2 [button]", Do("click Exit", "wait 1.5", "click Play"));
	}

	[Fact]
	public void FinishShortOfTargetLosesAndStillPays () {

		Level("level1");

		Do("drive 105 80 2", "wait 1", "drive 105 0 40");

		string screen = Do("wait 1.5");

		Assert.Contains("\nLose", screen);
		Assert.Equal(Number(screen, "Points") * 6 / 10, Number(screen, "Money"));
		Assert.True(Number(screen, "Money") > 0);

		Assert.Contains("== selectLevel", Do("click Next"));
	}

	[Fact]
	public void MultiplierShowsOnEverySlide () {

		Level("level1");

		Assert.Contains("Rate \"x 3\"", Do("drive 105 80 1"));
		Assert.DoesNotContain("Rate \"", Do("wait 1"));
		Assert.Contains("Rate \"x 3\"", Do("drive 105 80 1"));
	}
}
