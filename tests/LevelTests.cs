/*
 * Buys car 1 and plays level1 with it, then checks the pause, the follow camera's two distances
 * and a lamp whose light goes off and back on.
 */
using Xunit;

/// <summary>
/// A level's start, pause, camera and lamp.
/// </summary>
public class LevelTests : Play {

	[Fact]
	public void LevelStartsWithChosenCarAndShowsTarget () {

		EarnMoney();

		Do("click Next", "click Buy", "click Yes", "click Exit", "wait 1.5");

		string screen = Level("level1");

		Assert.Contains("Car1 at (0.00, 0.00, 0.00)", screen);
		Assert.DoesNotContain("Car0", screen);
		// The follow camera sits 1.5 from the car, compared at one decimal place.
		Assert.Equal(1.5f, Distance(Place(screen, "camera"), Place(screen, "Car1")), 1);
		Assert.Contains("LevelTarget \"GET 02 000 drift points to WIN\"", screen);

		Assert.DoesNotContain("LevelTarget", Do("wait 5"));

		// Car 1 adds 1 to the rate: (1 + 3 + 1) x 50 a second.
		Do("drive 105 80 2");

		// Car 1's slide earns 250 a second, so 2 s gives about 500.
		Assert.InRange(Number(Do("wait 1"), "DriftSumValue"), 490, 500);
	}

	[Fact]
	public void PauseStopsTimeUntilContinued () {

		Menu();

		Level("level1");

		string screen = Do("key Escape");

		Assert.Contains("PauseGui", screen);
		Assert.DoesNotContain("Pause [", screen);

		// While paused, time stands still, so the target text outlasts a 6 s wait.
		Assert.Contains("LevelTarget", Do("wait 6"));

		Assert.Contains("Pause [button]", Do("click Continue"));

		Assert.DoesNotContain("LevelTarget", Do("wait 5"));

		Assert.Contains("== loading", Do("click Pause", "click Restart"));

		Assert.Contains("== level1", Do("wait 5.1"));
	}

	[Fact]
	public void CameraFollowsCarAndSwitchesDistance () {

		Menu();

		Level("level1");

		string screen = Do("drive 100 0 1");

		Assert.Equal(1.5f, Distance(Place(screen, "camera"), Place(screen, "Car0")), 1);

		screen = Do("click Camera");

		Assert.Equal(0.5f, Distance(Place(screen, "camera"), Place(screen, "Car0")), 1);

		screen = Do("click Camera");

		Assert.Equal(1.5f, Distance(Place(screen, "camera"), Place(screen, "Car0")), 1);
	}

	[Fact]
	public void LampLightsGoOffAndOn () {

		Menu();

		Level("level1");

		int changes = 0;
		bool lit = true;

		// Polls every 0.03 s, up to 300 times, counting each switch of Light1 until it has gone
		// off and come back.
		for (int i = 0; i < 300 && changes < 2; i++) {

			if (Do("wait 0.03").Contains("Light1") != lit) {

				lit = !lit;
				changes++;
			}
		}

		Assert.Equal(2, changes);
	}
}
