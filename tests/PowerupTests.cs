/*
 * Runs the powerups inside a race started with Level(0, 1), using Car(0) as the player and Car(1)
 * and Car(5) as computer cars. Give grants a powerup, and Place, Part and Hit set up positions and
 * collisions. Each test then advances Host time and checks the components, meshes, physics and
 * audio the powerup leaves behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerupTests : GameTest {
	/// <summary>
	/// Press and release come before a single frame, so one frame update sees the whole tap.
	/// </summary>
	static void Space() {
		Host.Press(KeyCode.Space);
		Host.Release(KeyCode.Space);
		Host.Frame();
	}

	/// <summary>
	/// After 20 s the spawn point holds a pickup, and 20 s later it is the same object, so only one
	/// is out at a time.
	/// </summary>
	[Fact]
	public void SpawnPointPutsOutOnePickupThatGivesItsKindInPlaceOfTheHeldOne() {
		Level(0, 1);
		PowerupSpawnPoint spawn = Find<PowerupSpawnPoint>();
		Host.Run(20f);
		GameObject pickup = spawn.currentPowerup;
		Assert.True(pickup != null);
		Host.Run(20f);
		Assert.Same(pickup, spawn.currentPowerup);
		GameVehicle player = Car(0);
		Give(player, Powerup.PowerUpType.MINES);
		Assert.NotNull(player.GetComponentInChildren<Mines>());
		Host.Frame();
		Assert.True(Find<PowerupMonitor>().icons[0].enabled && Find<PowerupMonitor>().hasPowerIcon.enabled);
		// A second Give replaces Mines with OilSlickPowerup and leaves the spawn point empty.
		Give(player, Powerup.PowerUpType.OILSLICK);
		Assert.Null(player.GetComponentInChildren<Mines>());
		Assert.NotNull(player.GetComponentInChildren<OilSlickPowerup>());
		Assert.True(spawn.currentPowerup == null);

		// At Damage 0, Health is not left on Car(5).
		Car(5).Damage = 0;
		Give(Car(5), Powerup.PowerUpType.HEALTH);
		Assert.Null(Car(5).GetComponentInChildren<Health>());
	}

	/// <summary>
	/// Setting shots to 0 and then picking up missiles again brings shots back to 2.
	/// </summary>
	[Fact]
	public void MissilesPickedUpAgainResetTheLauncherToTwoShots() {
		Level(0, 1);
		GameVehicle player = Car(0);
		Give(player, Powerup.PowerUpType.MISSILES);
		player.GetComponentInChildren<Missile>().shots = 0;
		Give(player, Powerup.PowerUpType.MISSILES);
		Host.Frame();
		Assert.Equal(2, player.GetComponentInChildren<Missile>().shots);
	}

	/// <summary>
	/// The mines drop over time: one by 0.2 s and three by 0.7 s. All are unparented and behind the
	/// player in z, and the Mines component is gone by 1.0 s.
	/// </summary>
	[Fact]
	public void MinesDropBehindTheCarAndExplodeOnCarsOnly() {
		Level(0, 1);
		GameVehicle player = Car(0);
		Give(player, Powerup.PowerUpType.MINES);
		Space();
		Host.Run(0.2f);
		Assert.Single(Object.FindObjectsOfType(typeof(Explosive)));
		Host.Run(0.5f);
		Explosive[] mines = Object.FindObjectsOfType(typeof(Explosive)).Cast<Explosive>().ToArray();
		Assert.Equal(3, mines.Length);
		Assert.All(mines, m => Assert.Null(m.transform.parent));
		Assert.All(mines, m => Assert.True(m.transform.position.z < player.transform.position.z));
		Host.Run(0.3f);
		Assert.Null(player.GetComponentInChildren<Mines>());

		// A hit on the Floor collider leaves the mine in place.
		mines[0].SendMessage("OnCollisionEnter", new Collision(Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().First(c => c.name == "Floor")));
		Host.Frame();
		Assert.True(mines[0] != null);
		GameVehicle victim = Car(5);
		// The victim sits 2 units to +x of the mine, so the blast pushes it toward positive x,
		// while Car(1) stays still. The mine is gone after the next frame.
		Place(victim, mines[0].transform.position.x + 2, mines[0].transform.position.z);
		mines[0].SendMessage("OnCollisionEnter", new Collision(Part(victim)));
		Assert.Equal(0.75f, victim.Damage, 4);
		Assert.True(victim.rigidbody.velocity.x > 0);
		Assert.Equal(Vector3.zero, Car(1).rigidbody.velocity);
		Host.Frame();
		Assert.True(mines[0] == null);
	}

	[Fact]
	public void MissilesFireAtTheNearestComputerCarAheadThreeTimes() {
		Level(0, 1);
		// CancelInvoke stops each spawn point's pending invokes, so no new pickup appears during
		// the test.
		foreach (PowerupSpawnPoint spawn in Object.FindObjectsOfType(typeof(PowerupSpawnPoint))) spawn.CancelInvoke();
		GameVehicle player = Car(0);
		Place(player, 0, 0);
		// Car(1) at (-3, 20) is nearer than Car(5) at (10, 40). The shot's x direction must equal
		// -3 / √409 ≈ -0.148 of the offset to Car(1).
		Place(Car(5), 10, 40);
		Place(Car(1), -3, 20);
		Give(player, Powerup.PowerUpType.MISSILES);
		Host.Run(1.1f);
		Host.Release(KeyCode.Space);
		Host.Frame();
		MissileAcceleration shot = Find<MissileAcceleration>();
		Assert.Equal((Car(1).transform.position - player.transform.position).normalized.x, shot.Direction.x, 3);
		float y = shot.transform.position.y;
		Host.Frame();
		// One frame after launch the missile has climbed at least 1.25 units.
		Assert.True(shot.transform.position.y >= y + 1.25f);

		// Turned 180° with no car ahead, the second shot, fired through the Fire1 button, flies
		// along -z. After the third shot the launcher is removed on the following frame.
		Place(player, 0, 0, 180);
		Host.Run(1.1f);
		Host.Release("Fire1");
		Host.Frame();
		Assert.Equal(2, Object.FindObjectsOfType(typeof(MissileAcceleration)).Length);
		Assert.Equal(-1f, Object.FindObjectsOfType(typeof(MissileAcceleration)).Cast<MissileAcceleration>().Last().Direction.z, 3);
		Host.Run(1.1f);
		Host.Release(KeyCode.Space);
		Host.Frame();
		Assert.Equal(3, Object.FindObjectsOfType(typeof(MissileAcceleration)).Length);
		Host.Frame();
		Assert.Null(player.GetComponentInChildren<Missile>());
	}

	/// <summary>
	/// With the player 30 units behind, the computer car fires nothing in 1.1 s; once the player is
	/// 30 units ahead it fires within 1 s and plays AIDeploySFX.
	/// </summary>
	[Fact]
	public void ComputerCarFiresOnlyWhenThePlayerIsAhead() {
		Level(0, 1);
		foreach (PowerupSpawnPoint spawn in Object.FindObjectsOfType(typeof(PowerupSpawnPoint))) spawn.CancelInvoke();
		GameVehicle ai = Car(5);
		Give(ai, Powerup.PowerUpType.MISSILES);
		Place(ai, 0, 0);
		Place(Car(0), 0, -30);
		Host.Run(1.1f);
		Assert.Null(Find<MissileAcceleration>());
		Place(ai, 0, 0);
		Place(Car(0), 0, 30);
		Host.Run(1f);
		Assert.NotNull(Find<MissileAcceleration>());
		Assert.Contains(ai.GetComponentInChildren<Missile>().AIDeploySFX, ai.GetComponentInChildren<Missile>().audio.oneShots);
	}

	/// <summary>
	/// Moving along +z, the oil strip gets at least 8 vertices whose pairs 0–1 and 2–3 share the
	/// same midpoint x, and it has a MeshCollider.
	/// </summary>
	[Fact]
	public void OilSlickLaysMarksOnTheFloorAndSpinsOtherCars() {
		Level(0, 1);
		GameVehicle player = Car(0);
		Give(player, Powerup.PowerUpType.OILSLICK);
		Space();
		player.rigidbody.velocity = new Vector3(0, 0, 5);
		Host.Run(0.6f);
		Mesh mesh = Find<Oil>().GetComponent<MeshFilter>().mesh;
		Assert.True(mesh.vertices.Length >= 8);
		Assert.Equal(mesh.vertices[0].x + mesh.vertices[1].x, mesh.vertices[2].x + mesh.vertices[3].x, 3);
		Assert.NotNull(Find<Oil>().GetComponent<MeshCollider>());

		// The owner's own collision adds no OilSkid.
		Find<Oil>().SendMessage("OnCollisionEnter", new Collision(Part(player)));
		Assert.Null(player.GetComponent<OilSkid>());
		GameObject box = null;
		// With this Box collider under the car, another 0.5 s adds no vertices to the mesh.
		Host.Build(() => {
			box = new GameObject("Box");
			box.AddComponent<Collider>().bounds = new Bounds(new Vector3(player.transform.position.x, 0.05f, player.transform.position.z), new Vector3(10, 0.1f, 40));
		});
		int count = mesh.vertices.Length;
		Host.Run(0.5f);
		Assert.Equal(count, mesh.vertices.Length);

		CarControl control = Car(5).GetComponent<CarControl>();
		// A struck car gets grip 10 on both frictions and a positive y spin. After 1.05 s the
		// forward grip is back at 1 and OilSkid is gone.
		Find<Oil>().SendMessage("OnCollisionEnter", new Collision(Part(Car(5))));
		Assert.Equal(10, control.ForwardWheelFriction.grip);
		Assert.Equal(10, control.SidewaysWheelFriction.grip);
		Assert.True(Car(5).rigidbody.angularVelocity.y > 0);
		Host.Run(1.05f);
		Assert.Equal(1, control.ForwardWheelFriction.grip);
		Assert.Null(Car(5).GetComponent<OilSkid>());
	}

	/// <summary>
	/// Two hits leave Damage below 1, and the Health powerup sets it back to 1 at once. The screen
	/// flash is partly faded at 0.5 s and off at intensity 0 by 1.2 s.
	/// </summary>
	[Fact]
	public void HealthRestoresTheCarUnwindsDamageAndFadesTheFlash() {
		Level(0, 1);
		GameVehicle player = Car(0);
		Animation body = player.transform.Find("Body").GetComponent<Animation>();
		player.SendMessage("DoDamage", new DamageInfo { damage = 0.6f });
		Host.Run(0.6f);
		player.SendMessage("DoDamage", new DamageInfo { damage = 0.05f });
		Host.Run(0.6f);
		Give(player, Powerup.PowerUpType.HEALTH);
		Space();
		Assert.Equal(1f, player.Damage);
		ScreenOverlay overlay = Camera.main.GetComponent<ScreenOverlay>();
		Assert.True(overlay.enabled);
		Host.Run(0.5f);
		Assert.InRange(overlay.intensity, 0.05f, 0.95f);
		Host.Run(0.7f);
		Assert.False(overlay.enabled);
		Assert.Equal(0f, overlay.intensity);
		Assert.Null(player.GetComponentInChildren<Health>());
		// Once healing is done, the body animation is stopped, and a new hit plays damage1 forward
		// at speed 1.
		Assert.False(body.isPlaying);
		player.SendMessage("DoDamage", new DamageInfo { damage = 0.15f });
		Assert.True(body.isPlaying && body["damage1"].speed == 1);

		// A computer car uses Health without input and is back at 1 within 1.1 s.
		GameVehicle ai = Car(5);
		ai.Damage = 0.3f;
		Give(ai, Powerup.PowerUpType.HEALTH);
		Host.Run(1.1f);
		Assert.Equal(1f, ai.Damage);
		Assert.Null(ai.GetComponentInChildren<Health>());
	}

	/// <summary>
	/// With the shield on, a Hit leaves Damage at 1, and a hit on the shield plays its collision
	/// sound. Its main texture offset reaches about 0.5 after 0.5 s.
	/// </summary>
	[Fact]
	public void ShieldTakesTheHitsPlaysItsSoundAndScrolls() {
		Level(0, 1);
		GameVehicle car = Car(5);
		Give(car, Powerup.PowerUpType.SHIELD);
		Hit(Car(0), car, 8);
		Assert.Equal(1f, car.Damage);
		Shield shield = car.GetComponentInChildren<Shield>();
		shield.SendMessage("DoDamage", new DamageInfo());
		Assert.Contains(shield.ShieldCollisionSound, shield.audio.oneShots);
		Host.Run(0.5f);
		Assert.Equal(0.5f, shield.shieldRenderer.materials[0].offsets["_MainTex"].x, 1);
	}
}
