/*
 * Plays whole scenes through the host and checks the results screen's scoring, stars and buttons,
 * the righting of a tipped car and the pushes from the arena's edge colliders, the chase camera,
 * moving arena pieces, the training exit, the debug win and full runs of the example program. Each
 * test starts from the fresh engine and reset game state that GameTest's constructor gives it.
 * Time moves with Host.Run and Host.Frame, and the tests send contacts and triggers by hand with
 * SendMessage, since the engine sends none itself.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ArenaTests : GameTest {
	/// <summary>
	/// Sets the static state that the Results scene reads, loads that scene and runs one frame, so
	/// the caller can find the scene's objects.
	/// </summary>
	static void Results(int level, bool won, int health, float time) {
		CharacterData.currLevel = level;
		CharacterData.levelWon = won;
		CharacterData.currentHealth = health;
		CharacterData.currentTime = time;
		Host.Load("Results");
		Host.Frame();
	}

	[Fact]
	public void ResultsCountHealthAndTimeIntoTheScoreAndAwardStars() {
		Results(1, true, 85, 50);
		ResultsBox box = Find<ResultsBox>();
		// The buttons stay hidden while the tally runs, and the test expects them only once 4.9 s
		// have passed.
		Assert.False(box.buttons[0].gameObject.activeSelf);
		// After 2.4 s, with health 85, the score stands at 85000 and the first star has changed
		// colour.
		Host.Run(2.4f);
		Assert.Equal(85000f, Score.score);
		Assert.Equal(new Color(40 / 255f, 1f, 0f), box.star1.color);
		// By 4.9 s the score is 155000, the clock shows the 50 s time and the three star keys
		// asserted are saved.
		Host.Run(2.5f);
		Assert.Equal(155000f, Score.score);
		Assert.Equal("00:50", box.Clock.text);
		Assert.True(PlayerPrefs.HasKey("star11_0") && PlayerPrefs.HasKey("star21_0") && PlayerPrefs.HasKey("star31_0"));
		Assert.Equal(Color.white, box.star3.color);
		Assert.True(box.buttons[0].gameObject.activeSelf && box.buttons[1].gameObject.activeSelf);
		// The first button leads on: 1.1 s later the Map scene is up and the level number has
		// moved from 1 to 2.
		UICamera.Click(box.buttons[0].gameObject);
		Host.Run(1.1f);
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.Equal(2, CharacterData.currLevel);
	}

	[Fact]
	public void ResultsShowSavedStarsFirstAndLossesAndTheLastLevelEndTheGame() {
		// A star saved before the scene loads is shown at once, with no waiting, even on a loss.
		PlayerPrefs.SetInt("star26_0", 1);
		Results(6, false, 10, 200);
		ResultsBox box = Find<ResultsBox>();
		Assert.Equal(new Color(4 / 255f, 250 / 255f, 1f), box.star1.color);
		// On a loss only the second button shows. Clicking it reloads the level between 0.9 and
		// 1.1 s later, and the level stays at 6.
		Assert.False(box.buttons[0].gameObject.activeSelf);
		Assert.True(box.buttons[1].gameObject.activeSelf);
		UICamera.Click(box.buttons[1].gameObject);
		Host.Run(0.9f);
		Assert.Equal("Results", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal(Scenes.Level, Application.loadedLevelName);
		Assert.Equal(6, CharacterData.currLevel);
		// Winning level 6 keeps the saved first star, colours the second and leaves the third
		// grey. The first button then goes to GameOver rather than Map.
		Results(6, true, 90, 30);
		Host.Run(5f);
		Assert.Equal(new Color(4 / 255f, 250 / 255f, 1f), Find<ResultsBox>().star1.color);
		Assert.Equal(new Color(40 / 255f, 1f, 0f), Find<ResultsBox>().star2.color);
		Assert.Equal(Color.grey, Find<ResultsBox>().star3.color);
		UICamera.Click(Find<ResultsBox>().buttons[0].gameObject);
		Host.Run(1.1f);
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void TippedOrStuckCarsAreRightedAndEdgesPushBack() {
		// Character 0 in level 1. The car is rolled 70 degrees and keeps a 30 degree heading.
		Level(0, 1);
		GameVehicle car = Car(0);
		car.transform.localEulerAngles = new Vector3(0, 30, 70);
		Vector3 at = car.transform.position;
		// The engine here applies no gravity, so the 1.6 rise and the levelled roll after 10 s
		// come from game code. The heading survives the righting.
		Host.Run(10f);
		Assert.Equal(30f, car.transform.localEulerAngles.y, 2);
		Assert.Equal(0f, car.transform.localEulerAngles.z, 2);
		Assert.Equal(at.y + 1.6f, car.transform.position.y, 3);
		// A car that spins but barely moves is not lifted again within 1 s.
		car.rigidbody.velocity = new Vector3(0.001f, 0, 0);
		car.rigidbody.angularVelocity = new Vector3(100, 0, 0);
		at = car.transform.position;
		Host.Run(1f);
		Assert.Equal(at.y, car.transform.position.y, 3);

		car.rigidbody.angularVelocity = Vector3.zero;
		car.rigidbody.velocity = new Vector3(10, 0, 0);
		// Collision.gameObject walks up from the rear trigger to the object holding the Rigidbody,
		// so the edge scripts act on the car itself. Entering the outer edge cuts the x speed from
		// 10 to 9.8.
		Find<OutsideOfArenaDetection>().SendMessage("OnCollisionEnter", new Collision(Part(car)));
		Assert.Equal(9.8f, car.rigidbody.velocity.x, 3);
		car.rigidbody.velocity = Vector3.zero;
		// With the car at x = 10, the rooftop edge adds a small push while in contact: back toward
		// x = 0 and upward.
		car.transform.position = new Vector3(10, 0, 0);
		Find<OutsideOfArenaDetectionRooftop>().SendMessage("OnCollisionStay", new Collision(Part(car)));
		Assert.Equal(-0.02f, car.rigidbody.velocity.x, 3);
		Assert.Equal(0.02f, car.rigidbody.velocity.y, 3);
		// Touching the lower edge puts the car at (0, 5, 0). Clicking the HUD then lifts it to
		// 6.6, the same 1.6 rise as the righting.
		Find<OutsideOfArenaDetectionBelow>().SendMessage("OnCollisionEnter", new Collision(Part(car)));
		Assert.Equal(new Vector3(0, 5, 0), car.transform.position);
		UICamera.Click(Find<HUD>().gameObject);
		Assert.Equal(6.6f, car.transform.position.y, 3);
	}

	[Fact]
	public void CameraPullsInBehindWallsAndEasesBackAndShadowsAndMinimapFollow() {
		Level(0, 1);
		Host.Run(0.6f);
		CamSmoothFollow follow = Camera.main.GetComponent<CamSmoothFollow>();
		Transform player = Car(0).transform;
		GameObject wall = null;
		// The wall stands 4 units behind the car on the walls layer, between the car and a camera
		// 10 units back. One frame later the follow distance has been pulled under 5.
		Host.Build(() => {
			wall = new GameObject("Wall");
			wall.layer = LayerMask.NameToLayer("walls");
			wall.AddComponent<Collider>().bounds = new Bounds(player.position - player.forward * 4, new Vector3(10, 20, 1));
		});
		Host.Frame();
		Assert.True(follow.distance < 5);
		// With the wall gone, the distance returns to between 9.5 and 10 within 4 s.
		Object.Destroy(wall);
		Host.Run(4f);
		Assert.InRange(follow.distance, 9.5f, 10f);
		Assert.Same(player, Find<SetMiniMap>().GetComponent<CamSmoothFollow>().target);
		// The shadow child sits at a fixed height above the car and faces straight down, since its
		// forward.y is -1.
		Transform shadow = player.Find("Shadow");
		Assert.Equal(2.246965f, shadow.position.y - player.position.y, 4);
		Assert.Equal(-1f, shadow.forward.y, 4);
	}

	[Fact]
	public void ArenaPiecesMoveHoldOpenShowAndGo() {
		Level(0, 1);
		// After 1.1 s the wall mover is lowered to y -1.5 and is on layer 0.
		Transform wall = Find<RiddlerWallMover>().transform;
		Host.Run(1.1f);
		Assert.Equal(-1.5f, wall.localPosition.y, 3);
		Assert.Equal(0, wall.gameObject.layer);
		// The loop steps frames until the wall's layer changes, at most 1000 so the test cannot
		// hang. After another 1.1 s the wall is raised to 1.5 on the walls layer.
		for (int i = 0; i < 1000 && wall.gameObject.layer == 0; i++) Host.Frame();
		Host.Run(1.1f);
		Assert.Equal(LayerMask.NameToLayer("walls"), wall.gameObject.layer);
		Assert.Equal(1.5f, wall.localPosition.y, 3);

		GameObject spinner = null;
		// Rotate with (0, 2, 0) turns 2 degrees about y each frame, so 10 frames give 20.
		Host.Build(() => { spinner = new GameObject("Spinner"); spinner.AddComponent<Rotate>().RotationDirection = new Vector3(0, 2, 0); });
		Host.Run(10 * Host.FrameTime);
		Assert.Equal(20f, spinner.transform.eulerAngles.y, 2);
		// The particle removes itself between 1.9 and 2.1 s. The checks use == so that the engine
		// object's own equality decides.
		GameObject fx = (GameObject)Object.Instantiate(Find<FXRefs>().DamageParticle);
		Host.Run(1.9f);
		Assert.True(fx != null);
		Host.Run(0.2f);
		Assert.True(fx == null);
	}

	[Fact]
	public void TrainingExitHoldsTheOtherCarsUntilThePlayerGoesThrough() {
		// On the training level the second car is still held with handbrake 500 after 7 s.
		Level(0, 0);
		Host.Run(7f);
		Assert.Equal(500, Car(1).GetComponent<CarControl>().handbrakeInput);
		TrainingAreaExit exit = Find<TrainingAreaExit>();
		Assert.False(exit.disabledCollider.enabled);
		ShowGUIHelper helper = Find<ShowGUIHelper>();
		Assert.False(helper.helper.gameObject.activeSelf);
		// The helper panel shows when the player's rear trigger enters and hides when it leaves.
		helper.SendMessage("OnTriggerEnter", Part(Car(0)));
		Assert.True(helper.helper.gameObject.activeSelf);
		helper.SendMessage("OnTriggerExit", Part(Car(0)));
		Assert.False(helper.helper.gameObject.activeSelf);
		// Another car entering the exit changes nothing. When the player enters, the collider is
		// enabled between 0.9 and 1.1 s later and the exit object is gone.
		exit.SendMessage("OnTriggerEnter", Part(Car(1)));
		Host.Run(1.1f);
		Assert.False(exit.disabledCollider.enabled);
		exit.SendMessage("OnTriggerEnter", Part(Car(0)));
		Host.Run(0.9f);
		Assert.False(exit.disabledCollider.enabled);
		Host.Run(0.2f);
		Assert.True(exit.disabledCollider.enabled);
		Assert.True(exit == null);
	}

	[Fact]
	public void DebugWinWinsTheLevelAndLoadsResults() {
		Level(0, 1);
		Host.Run(0.3f);
		// The debug win marks the level won and stores 2 under maxLevel0 at once. Results follows
		// between 0.9 and 1.1 s later.
		UICamera.Click(Find<DebugWin>().gameObject);
		Assert.True(CharacterData.levelWon);
		Assert.Equal(2, PlayerPrefs.GetInt("maxLevel0"));
		Host.Run(0.9f);
		Assert.Equal(Scenes.Level, Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("Results", Application.loadedLevelName);
	}

	[Fact]
	public void ExamplePlaysToResultsAndRefusesALockedCharacter() {
		// game.prefs is deleted before each run so that neither run finds a file left by an
		// earlier one.
		File.Delete("game.prefs");
		// With no arguments the example plays through and exits 0 with a score. With arguments 5
		// and 0 it exits 1 without leaving the select scene.
		Assert.Equal(0, Program.Main(new string[0]));
		Assert.True(Score.score > 0);
		// Host.Reset gives the second run a fresh engine, as GameTest's constructor does before
		// each test.
		Host.Reset();
		File.Delete("game.prefs");
		Assert.Equal(1, Program.Main(new[] { "5", "0" }));
		Assert.Equal(Scenes.Select, Application.loadedLevelName);
	}
}
