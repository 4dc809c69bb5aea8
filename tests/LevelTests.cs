/*
 * Loads a level for a character through GameTest.Level and checks how the level plays: which rows'
 * cars and which arena are kept, the countdown and clock, the computer drivers' chase and retreat,
 * trigger-hit damage with its cooldown and camera movement, saved awards and unlocks, the HUD, and
 * how a round ends in a win or a loss. Contacts and hits are sent by hand with SendMessage, and
 * time moves with Host.Run and Host.Frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {
	/// <summary>
	/// Gives the degrees between the car's heading and the line to the Player-tagged object: 0 when
	/// facing it, 180 when facing away.
	/// </summary>
	static float AngleToPlayer(GameVehicle car) {
		return Vector3.Angle(car.transform.forward, GameObject.FindGameObjectWithTag("Player").transform.position - car.transform.position);
	}

	/// <summary>
	/// Lists the Vehicles slots 0 to 8 that still hold a car, since a slot the level clears reads
	/// null. Vehicles needs at least 9 entries or Car throws.
	/// </summary>
	static int[] Alive() {
		return Enumerable.Range(0, 9).Where(i => Car(i) != null).ToArray();
	}

	[Fact]
	public void LevelSetupKeepsTheRowsCarsAndArenaAndMakesThePlayer() {
		Level(2, 3);
		// Character 2 in level 3 keeps cars 1, 2, 5 and 8 and only arena 3. The car at index 2
		// becomes the player and has no AI.
		Assert.Equal(new[] { 1, 2, 5, 8 }, Alive());
		Assert.Equal(new[] { 3 }, Enumerable.Range(0, 7).Where(a => Find<LevelSetup>().Arenas[a] != null));
		Assert.Null(GameObject.FindGameObjectWithTag("Training"));
		GameVehicle player = Car(2);
		Assert.Equal("Player", player.tag);
		Assert.True(player.GetComponent<CarControl>().readUserInput);
		Assert.Null(player.GetComponent<AI>());
		Assert.NotNull(Car(8).GetComponent<AI>());
	}

	[Fact]
	public void TrainingStartsAtItsMarkerAndLevelSixSwapsThePlayerOut() {
		Level(0, 0);
		// Training places the player on the Training marker with one opponent. In level 6 the cars
		// kept depend on the character: character 5 drops cars 1 and 2, and character 1 drops cars
		// 0 and 6.
		Assert.Equal(GameObject.FindGameObjectWithTag("Training").transform.position, Car(0).transform.position);
		Assert.Equal(new[] { 0, 1 }, Alive());
		Level(5, 6);
		Assert.Equal(new[] { 0, 3, 4, 5, 6, 7, 8 }, Alive());
		Level(1, 6);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 7, 8 }, Alive());
	}

	[Fact]
	public void CountdownHoldsTheCarsThenStartsTheClock() {
		Level(0, 1);
		Host.Run(6.6f);
		// Through 6.6 s of countdown, every kept car is held with handbrake 500 and the clock
		// reads 00:00.
		Assert.All(Find<LevelSetup>().Vehicles.Where(v => v != null), v => Assert.Equal(500, v.GetComponent<CarControl>().handbrakeInput));
		Assert.Equal("00:00", Find<Clock>().label.text);
		// A handbrake cleared by hand is still 0 after 1.5 s, and the clock has counted a second.
		Car(5).GetComponent<CarControl>().handbrakeInput = 0;
		Host.Run(1.5f);
		Assert.Equal(0, Car(5).GetComponent<CarControl>().handbrakeInput);
		Assert.Equal("00:01", Find<Clock>().label.text);
	}

	[Fact]
	public void EscapeSkipsTheCountdown() {
		Level(0, 1);
		Host.Run(0.5f);
		// Releasing Escape removes the Intro on the next frame, and the clock is counting within 2
		// s.
		Host.Release(KeyCode.Escape);
		Host.Frame();
		Assert.Null(Find<Intro>());
		Host.Run(2f);
		Assert.Equal("00:01", Find<Clock>().label.text);
	}

	[Fact]
	public void ComputerDriversAttackThePlayerAndRunAwayAfterContact() {
		Level(0, 1);
		// Pending invokes on every spawn point are cancelled so that no power-up appears during
		// the test.
		foreach (PowerupSpawnPoint spawn in Object.FindObjectsOfType(typeof(PowerupSpawnPoint))) spawn.CancelInvoke();
		GameVehicle ai = Car(5);
		CarControl control = ai.GetComponent<CarControl>();
		Host.Run(1.1f);
		// Early in the round the computer car runs on motorMax 0.1 and airDrag 25, not on the
		// defaults of 1.
		Assert.Equal(0.1f, control.motorMax, 4);
		Assert.Equal(25f, control.airDrag, 4);
		Place(ai, 0, 0);
		Place(Car(0), 10, 5);
		// The player sits at (10, 5) from the computer car, and both face +z. Over 18 frames the
		// steering may hold but never reverses, since each change must share the sign of the last
		// non-zero one. By the end the car faces more than 5 degrees closer to the player.
		float angle = AngleToPlayer(ai), steer = control.steerInput, step = 0;
		for (int frame = 0; frame < 18; frame++) {
			Host.Frame();
			float change = control.steerInput - steer;
			Assert.True(change * step >= 0);
			if (change != 0) step = change;
			steer = control.steerInput;
		}
		Assert.True(AngleToPlayer(ai) < angle - 5);
		Assert.True(control.motorInput > 0);
		// A contact with the player turns the driver away: more than 5 degrees within 0.3 s, and
		// past 140 degrees after 2 s more.
		ai.SendMessage("OnCollisionStay", new Collision(Part(Car(0)), new ContactPoint(ai.transform.position, Vector3.right)));
		angle = AngleToPlayer(ai);
		Host.Run(0.3f);
		Assert.True(AngleToPlayer(ai) > angle + 5);
		Host.Run(2f);
		Assert.True(AngleToPlayer(ai) > 140);
	}

	[Fact]
	public void LastComputerCarGetsAngryAndDropsHeldMinesWhenMovingForward() {
		Level(0, 1);
		Host.Run(1.1f);
		// With Car(1)'s AI removed, Car(5) is the only computer driver left.
		Object.Destroy(Car(1).GetComponent<AI>());
		GameVehicle ai = Car(5);
		// Car(5) holds mines, moves forward at 10 and is far from the player at (12, 60). Within 2
		// s it is back to motorMax and airDrag of 1, holds no Mines, and 3 Explosive objects
		// exist.
		Give(ai, Powerup.PowerUpType.MINES);
		Place(Car(0), 12, 60);
		ai.rigidbody.velocity = ai.transform.forward * 10;
		Host.Run(2f);
		Assert.Equal(1f, ai.GetComponent<CarControl>().motorMax, 4);
		Assert.Equal(1f, ai.GetComponent<CarControl>().airDrag, 4);
		Assert.Null(ai.GetComponentInChildren<Mines>());
		Assert.Equal(3, Object.FindObjectsOfType(typeof(Explosive)).Length);
	}

	[Fact]
	public void FasterPlayerDamagesOpponentOncePerCooldown() {
		Level(0, 1);
		GameVehicle player = Car(0), victim = Car(5);
		// Following is switched off, so any movement of the camera comes from the hit.
		Camera.main.GetComponent<CamSmoothFollow>().enabled = false;
		Vector3 camera = Camera.main.transform.position;
		// A hit at speed 4 takes the victim from 1 to 0.5, scores 500 and plays the body
		// animation. The camera moves on the next frame.
		Hit(player, victim, 4);
		Assert.Equal(0.5f, victim.Damage, 4);
		Assert.Equal(500f, Score.score, 1);
		Assert.True(victim.transform.Find("Body").GetComponent<Animation>().isPlaying);
		Host.Frame();
		Assert.NotEqual(camera, Camera.main.transform.position);
		Hit(Car(1), player, 4);
		Assert.True(player.Damage < 1);
		// A second hit inside the cooldown leaves the victim at 0.5.
		Hit(player, victim, 4);
		Assert.Equal(0.5f, victim.Damage, 4);

		// The player at speed 1 touches Car(1) at speed 3, and then the victim strikes Car(1) at
		// 10. Neither changes Car(1) from 1.
		Car(1).rigidbody.velocity = new Vector3(0, 0, 3);
		player.rigidbody.velocity = new Vector3(0, 0, 1);
		player.GetComponentInChildren<Damage>().SendMessage("OnTriggerEnter", Part(Car(1)));
		Hit(victim, Car(1), 10);
		Assert.Equal(1f, Car(1).Damage);

		// After 2.1 s the camera is back, and a hit at 5 takes the victim below 0. One frame later
		// its AI and minimap marker are gone.
		Host.Run(2.1f);
		Assert.Equal(camera, Camera.main.transform.position);
		Hit(player, victim, 5);
		Assert.True(victim.Damage < 0);
		Host.Frame();
		Assert.Null(victim.GetComponent<AI>());
		Assert.Null(victim.GetComponentInChildren<MiniMapMarker>());
	}

	[Fact]
	public void AwardsForHitsKillsAndWinsAreSavedOnce() {
		Level(0, 2);
		Host.Run(0.3f);
		// The first front hit saves Award0 but not Award1. The next hit saves Award1, and a hit at
		// speed 10 saves Award2.
		Hit(Car(0), Car(8), 4, "frontTrigger");
		Assert.True(PlayerPrefs.HasKey("Award0"));
		Assert.False(PlayerPrefs.HasKey("Award1"));
		Hit(Car(0), Car(5), 4);
		Assert.True(PlayerPrefs.HasKey("Award1"));
		Hit(Car(0), Car(1), 10);
		Assert.True(PlayerPrefs.HasKey("Award2"));
		GameObject controller = GameObject.FindGameObjectWithTag("GameController");
		// Winning level 2 as character 0 saves Award3 and Award4, raises maxLevel0 to 3 and
		// unlocks 8.
		controller.BroadcastMessage("DoWin");
		Assert.True(PlayerPrefs.HasKey("Award3") && PlayerPrefs.HasKey("Award4"));
		Assert.Equal(3, PlayerPrefs.GetInt("maxLevel0"));
		Assert.True(PlayerPrefs.HasKey("unlocked8"));
		Assert.Equal(8, UnlockMonitor.lastUnlockedIndex);
		UISprite award = controller.GetComponent<RewardMonitor>().rewards[3];
		// A second win does not turn back on the award sprite hidden by hand, so an award already
		// saved is not shown again.
		award.enabled = false;
		controller.BroadcastMessage("DoWin");
		Assert.False(award.enabled);
	}

	[Fact]
	public void LevelSixWinGivesTheCharacterAwardAndTheAllCharactersAward() {
		// With Award7 to Award14 stored as -1 beforehand and one hit from Car(7), the level 6 win
		// saves Award5, Award6 and Award15 but not Award4.
		for (int a = 7; a <= 14; a++) PlayerPrefs.SetInt("Award" + a, -1);
		Level(0, 6);
		Host.Run(0.3f);
		Hit(Car(7), Car(0), 1);
		GameObject.FindGameObjectWithTag("GameController").BroadcastMessage("DoWin");
		Assert.True(PlayerPrefs.HasKey("Award5") && PlayerPrefs.HasKey("Award6") && PlayerPrefs.HasKey("Award15"));
		Assert.False(PlayerPrefs.HasKey("Award4"));
	}

	[Fact]
	public void HudShowsHealthCarsScoreSpeedPauseAndSound() {
		Level(0, 1);
		Host.Run(0.2f);
		// With the car set to 0.45, the hex of type -1 shows five segments and the fifth blinks
		// black within 12 frames. The car list reads 45.0 % HP.
		HealthHex hex = Find<HealthHex>(h => h.type == -1);
		hex.Car.Damage = 0.45f;
		Host.Frame();
		Assert.Equal(5, hex.segments.Count(s => s.enabled));
		Assert.True(hex.segments[4].enabled);
		bool blinked = false;
		for (int i = 0; i < 12; i++) { Host.Frame(); blinked |= hex.segments[4].color.Equals(Color.black); }
		Assert.True(blinked);
		Assert.Contains("HP,Car5", Find<CarsStatus>().label.text);
		Assert.Contains("45.0 % HP,Car0", Find<CarsStatus>().label.text);
		// A score of 3000 is shown as 200, not as the raw number.
		Score.score = 3000;
		Host.Frame();
		Assert.Equal("200", Find<Score>().label.text);
		// 10 m/s forward is about 22.4 mph, shown as 22 on both the speedometer and the HUD.
		Car(0).rigidbody.velocity = Car(0).transform.forward * 10;
		Host.Frame();
		Assert.Equal("22", Find<Speedo>().label.text);
		Assert.StartsWith("22 mph", Find<HUD>().speed.text);
		// Pause switches timeScale between 0 and 1, but audio stays paused until the sound button
		// is clicked, and that click also sets the volume to 1.
		UICamera.Click(Find<PauseButton>().gameObject);
		Assert.Equal(0, Time.timeScale);
		UICamera.Click(Find<PauseButton>().gameObject);
		Assert.Equal(1, Time.timeScale);
		Assert.True(AudioListener.pause);
		UICamera.Click(Find<SoundOnOff>().gameObject);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void RoundEndsWithAWinWhenEveryOpponentIsDead() {
		Level(0, 1);
		Host.Run(0.5f);
		// Both opponents die at 0.5 s. Within 1 s the win is recorded with maxLevel0 at 2, the win
		// sound plays and heightDamping is 1.
		Car(5).Damage = -1;
		Car(1).Damage = -1;
		CamSmoothFollow follow = Camera.main.GetComponent<CamSmoothFollow>();
		Host.Run(1f);
		Assert.True(CharacterData.levelWon);
		Assert.Equal(2, PlayerPrefs.GetInt("maxLevel0"));
		GameMonitor monitor = Find<GameMonitor>();
		Assert.Equal(monitor.WinSound, monitor.audio.clip);
		Assert.True(monitor.audio.isPlaying);
		Assert.Equal(1f, follow.heightDamping);
		// The level scene stays at least until 5.5 s after the deaths, with targetHeightRatio down
		// to 0.1. Results is up by 6.6 s.
		Host.Run(4.5f);
		Assert.Equal(0.1f, follow.targetHeightRatio, 3);
		Assert.Equal(Scenes.Level, Application.loadedLevelName);
		Host.Run(1.1f);
		Assert.Equal("Results", Application.loadedLevelName);
	}

	[Fact]
	public void RoundEndsWithALossWhenThePlayerDiesAndTakesTheScoreBack() {
		// The 5000 earned in the level is taken back when the player dies, which leaves the 1000
		// held before the level loaded.
		Score.score = 1000;
		Level(0, 1);
		Host.Frame();
		Score.score += 5000;
		Car(0).Damage = -1;
		Host.Run(1f);
		Assert.False(CharacterData.levelWon);
		Assert.Equal(Find<GameMonitor>().LoseSound, Find<GameMonitor>().audio.clip);
		Assert.Equal(1000, Score.score);
	}
}
