using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine with the example's scenes registered.</summary>
public abstract class GameTest {
	protected GameTest() {
		Host.Reset();
		Scenes.Register();
		CharacterData.currLevel = 0;
		CharacterData.currCharacter = 0;
		CharacterData.currentHealth = 80;
		CharacterData.currentTime = 60;
		CharacterData.levelWon = false;
		Score.score = 0;
		UnlockMonitor.lastUnlockedIndex = -1;
	}

	protected static T Find<T>(Func<T, bool> match = null) where T : Component {
		foreach (Object o in Object.FindObjectsOfType(typeof(T)))
			if (match == null || match((T)o)) return (T)o;
		return null;
	}

	protected static void Level(int character, int level) {
		CharacterData.currCharacter = character;
		CharacterData.currLevel = level;
		Host.Load(Scenes.Level);
		Host.Frame();
	}

	protected static GameVehicle Car(int index) {
		return Find<LevelSetup>().Vehicles[index];
	}

	protected static Collider Part(Component car, string name = "rearTrigger") {
		return car.transform.Find(name).GetComponent<Collider>();
	}

	/// <summary>As physics would: the striker's damage trigger meets the victim at the given speed.</summary>
	protected static void Hit(GameVehicle striker, GameVehicle victim, float speed, string part = "rearTrigger") {
		striker.rigidbody.velocity = new Vector3(0, 0, speed);
		striker.GetComponentInChildren<Damage>().SendMessage("OnTriggerEnter", Part(victim, part));
		striker.rigidbody.velocity = Vector3.zero;
	}

	/// <summary>A spawn point puts a pick-up of the kind out and the car drives through it.</summary>
	protected static void Give(GameVehicle car, Powerup.PowerUpType type) {
		PowerupSpawnPoint spawn = Find<PowerupSpawnPoint>();
		spawn.currentPowerup = null;
		spawn.SendMessage("CheckAndSpawn");
		spawn.currentPowerup.GetComponent<Powerup>().type = type;
		spawn.currentPowerup.SendMessage("OnTriggerEnter", Part(car));
		Host.Frame();
	}

	protected static void Place(Component thing, float x, float z, float heading = 0) {
		thing.transform.position = new Vector3(x, 0.5f, z);
		thing.transform.rotation = Quaternion.Euler(0, heading, 0);
	}
}
