/*
 * Drives a computer-controlled car with three states. Update does nothing until Init has found the
 * player. After that, whenever next_state_change passes, it calls nextState, which fires any
 * carried powerups, may switch the target to a powerup, and always returns to ATTACK for one
 * second. Each frame the current state's routine (RandomMoves, SteerToTarget or RunAway) writes
 * target steer, throttle, gear and brake, and Update then eases m_CarControl toward them.
 * OnCollisionStay can override the state with RUNAWAY or COLLISION for a while.
 */
using UnityEngine;

public class AI : CarExternalInput {
	private enum States {
		RUNAWAY,
		ATTACK,
		COLLISION,
	};

	private float m_targetSteer = 0.0f;
	private float m_nextSteerTime = 0.0f;
	private float m_targetThrottle = 0.0f;
	private float m_targetBrake = 0.0f;
	private int m_targetGear;
	private float m_nextThrottleTime = 0.0f;

	private GameObject cars;
	private GameObject player;
	private GameObject target;

	private float m_nextRunAwayTime = 100000;
	private float m_nextHomingTime;

	public float steerInterval = 2.0f;
	public float steerIntervalMargin = 1.0f;
	public float steerSpeed = 4.0f;
	public float steerStraightRandom = 0.4f;

	public float throttleInterval = 5.0f;
	public float throttleIntervalMargin = 2.0f;
	public float throttleSpeed = 3.0f;
	public float throttleForwardRandom = 0.01f;
	public float throttleReverseRandom = 0.6f;

	private GameObject floor;
	//cars
	private GameVehicle gameVehicle;
	private float collideHackDirection = -3f;
	/// <summary>
	/// The car starts in COLLISION with next_state_change at 0, so the first Update after Init
	/// calls nextState at once and switches to ATTACK.
	/// </summary>
	private States state = States.COLLISION;
	private float next_state_change = 0.0f;
	private PowerupSpawnPoint[] powerupSpawnPoints;
	private int ignoreDamageLayer;
	private bool angry = false;


	public void Awake() {
		// Init runs one second after Awake; until then player is null and Update skips all driving
		// logic.
		Invoke ("Init", 1.0f);

	}

	private void Init()
	{
		this.ignoreDamageLayer = LayerMask.NameToLayer ("IgnoreDamage");
		this.floor = GameObject.FindGameObjectWithTag ("Floor");
		this.cars = GameObject.FindGameObjectWithTag ("Cars");
		this.player = GameObject.FindGameObjectWithTag ("Player");
		ObtainPlayerTarget();
		this.m_nextRunAwayTime = float.MaxValue;

		powerupSpawnPoints = GameObject.FindGameObjectWithTag ("PowerupSpawnPoints").GetComponentsInChildren<PowerupSpawnPoint> ();
		gameVehicle = gameObject.GetComponent<GameVehicle> ();
		// Weakens the car by raising air drag 25 times and cutting motor power to a tenth; the
		// angry branch in nextState reverses both factors.
		m_CarControl.airDrag *= 25;
		m_CarControl.motorMax *= 0.1f;
      
	}

	private void InstantPowerup()
	{

	}

	private void ObtainPowerUp()
	{

		// The integer Random.Range excludes its upper bound, so any index is valid as long as
		// there is at least one spawn point. If the chosen point holds no powerup, the current
		// target is kept.
		PowerupSpawnPoint powerupSpawnPoint = powerupSpawnPoints [Random.Range (0, powerupSpawnPoints.Length)];
		if (powerupSpawnPoint.currentPowerup != null) {
			this.target = powerupSpawnPoint.currentPowerup;
		}
	}

	private void ObtainPlayerTarget()
	{
		this.target = player;
	}

	void RunAway()
	{
		// Flees by turning while its heading is over 35 degrees off the way away from the target,
		// then drives nearly straight.
		float angle = Vector3.Angle(transform.forward, transform.position - target.transform.position);
		// Vector3.Angle returns 0 to 180. At 90 degrees the car is yawed directly by 1.5 degrees
		// on each call, on top of the steering input.
		if (angle > 35) {
			transform.Rotate(0, -angle / 60.0f, 0);

			// The steerInput written here is only a starting value: Update then moves it toward
			// m_targetSteer by at most steerSpeed * deltaTime, and RunAway never sets
			// m_targetSteer itself.
			m_CarControl.motorInput=1;
			Vector3 relativePoint = transform.InverseTransformPoint(target.transform.position);
			// A positive local x means the target is to the right, so the car steers left, away
			// from it. At exactly 0 neither branch runs.
			if (relativePoint.x > 0) {
				m_CarControl.steerInput = -1f;
				m_targetThrottle = 1.0f;
			}
			else if (relativePoint.x < 0) {
				m_CarControl.steerInput = 1f;
				m_targetThrottle = 1.0f;
			}
		} else {
			m_CarControl.steerInput = 0.1f;
			m_targetThrottle = 1.0f;
		}
	}

	void SteerToTarget()
	{		
		if (Vector3.Distance (transform.position, target.transform.position) < 50 && target.rigidbody != null) {
			// Flees for one second when a fast target closes in. For example, a target at 12
			// units/s against our 5 gives 5 * 2 = 10 < 12, which triggers RUNAWAY.
			if (target.rigidbody.velocity.magnitude > 10.0f && rigidbody.velocity.magnitude*2f<target.rigidbody.velocity.magnitude){
				state = States.RUNAWAY;
				next_state_change = Time.time + 1.0f;
			}
		}

		float angle = Vector3.Angle(transform.forward, target.transform.position - transform.position);
		this.m_targetBrake = 0;
		this.m_targetGear = 1;
		// Within 35 degrees of the target, steering stays gentle at 0.2 toward whichever side the
		// target is on.
		if (angle < 35.0f) { 
			Vector3 relativePoint = transform.InverseTransformPoint(target.transform.position);
			if (relativePoint.x < 0) {
				m_CarControl.steerInput = -0.2f;
				m_targetSteer = -0.1f;
				m_targetThrottle = 1.0f;
			}
			else if (relativePoint.x > 0) {
				m_CarControl.steerInput = 0.2f;
				m_targetSteer = 0.2f;
				m_targetThrottle = 1.0f;
			}
			else {
				m_CarControl.steerInput = 0f;
				m_targetSteer = 0f;
                m_targetThrottle = 1.0f;
			}
		} else {
			// Outside that cone the car is yawed by angle / 60 degrees every frame; at 120 degrees
			// that is 2 degrees per frame.
			transform.Rotate(0, angle / 60.0f, 0);
			// throttle
			if (Time.time > m_nextThrottleTime) {
				m_targetThrottle = Random.Range(0.6f, 1.0f);
				// With the defaults the next re-roll falls 3 to 7 seconds later.
				m_nextThrottleTime = Time.time + this.throttleInterval + Random.Range(-throttleIntervalMargin, this.throttleIntervalMargin);
			}
			// steer
			if (Time.time > m_nextSteerTime) {
				Vector3 relativePoint = transform.InverseTransformPoint(target.transform.position);
				if (relativePoint.x < 0) {
					m_targetSteer = -Random.value;
				}
				else if (relativePoint.x > 0) {
					m_targetSteer = Random.value;
				}
				m_nextSteerTime = Time.time + this.steerInterval + Random.Range(-steerIntervalMargin, steerIntervalMargin);
			}
			
		}
		
	}

	private void nextState()
	{
		AI[] cars = GameObject.FindGameObjectWithTag ("Cars").GetComponentsInChildren<AI>();
		// Runs only once, because of the angry flag: on any level except 0, when this is the last
		// AI left under Cars.
		if (CharacterData.currLevel != 0 && cars.Length == 1 && !angry) {
			angry = true;
			m_CarControl.airDrag /= 25f;
			m_CarControl.motorMax *= 10f;
		}

		if(Random.value >0.99f){
			collideHackDirection = Random.value>0.5f?3f:-0.3f;
		}

		if (target == player) {
			Vector3 directionFromTarget = (transform.position - target.transform.position).normalized;
			// A negative dot means this car is behind the player. In that case there is a 1
			// percent chance per call to receive missiles through the first Powerup found, whose
			// type is put back straight after AwardPowerup.
			if(Vector3.Dot(target.transform.forward, directionFromTarget)<0f && Random.value>0.99f){
				Debug.Log ("invisible +" +gameObject.name);
				Powerup powerup = GameObject.FindGameObjectWithTag("PowerupSpawnPoints").GetComponentInChildren<Powerup>();
				if(powerup!=null){
					powerup.Car = gameVehicle;
					Powerup.PowerUpType type = powerup.type;
					powerup.type = Powerup.PowerUpType.MISSILES;
					powerup.AwardPowerup();
					powerup.type = type;
				}
			}
			// Chasing the player switches to a random powerup when Damage is below 0.2, and
			// otherwise does so 10 percent of the time.
			if(gameVehicle.Damage < 0.2f || Random.value > 0.9f)
			{
				ObtainPowerUp();
			}
		}


		// Falls back to the player if the powerup target has been destroyed.
		if (target == null) {
			ObtainPlayerTarget();
		}
		state = States.ATTACK;
		next_state_change = Time.time + 1.0f;
		// Mines and oil slick fire only when moving forward faster than 5 units/s; health fires
		// whenever it is carried.
		if (Vector3.Dot (rigidbody.velocity, transform.forward) > 5) {
			Mines mines = gameObject.GetComponentInChildren<Mines>();
			if(mines!=null){
				mines.Trigger();		
			}
			OilSlickPowerup oilSlickPowerup = gameObject.GetComponentInChildren<OilSlickPowerup>();
			if(oilSlickPowerup!=null){
				oilSlickPowerup.Trigger();		
			}
		}
		Health healthPowerup = gameObject.GetComponentInChildren<Health>();
		if(healthPowerup!=null){
			healthPowerup.Trigger();		
		}

		Missile missile = gameObject.GetComponentInChildren<Missile>();
		if(missile!=null){
			// The missile fires only if it can acquire a player target.
			Transform missileTarget = missile.AquirePlayerTarget();
			if(missileTarget!=null){
				missile.target = missileTarget;
				missile.Trigger();	
			}
		}
	}

	void Update() {
		if (player != null) {
			Color color = Color.blue;
			switch (state) {
			case States.ATTACK:
				color = Color.red;
				break;

			case States.RUNAWAY:
				color = Color.green;
				break;

			case States.COLLISION:
				color = Color.yellow;
				break;
			}
			if (target != null) {
				Debug.DrawLine (transform.position, target.transform.position, color);
			}
			if (Time.time > next_state_change) {
				nextState ();
			}

			switch (state) {

			case States.COLLISION:
				RandomMoves ();
				break;

			case States.ATTACK:
				if (target != null) {
					
					SteerToTarget ();
				}
				break;
				
			case States.RUNAWAY:
				if (target != null) {

					RunAway ();
				}
				break;
			}
				
			// With steerSpeed 4 at 50 frames per second, steering changes by at most 0.08 per
			// frame, so full left to full right takes 0.5 seconds.
			m_CarControl.steerInput = Mathf.MoveTowards (m_CarControl.steerInput, m_targetSteer, steerSpeed * Time.deltaTime);
			m_CarControl.motorInput = Mathf.MoveTowards (m_CarControl.motorInput, m_targetThrottle, throttleSpeed * Time.deltaTime);
			m_CarControl.brakeInput = m_targetBrake;
			m_CarControl.gearInput = this.m_targetGear;
			m_CarControl.handbrakeInput = 0.0f;
		}
	}

	void RandomMoves() {
		// steer
		if (Time.time > m_nextSteerTime) {
			// With steerStraightRandom at 0.4, 40 percent of steer re-rolls go straight and the
			// rest pick a uniform value from -1 to 1.
			if (Random.value < steerStraightRandom) {
				m_targetSteer = 0.0f;
			} else {
				m_targetSteer = Random.Range(-1.0f, 1.0f);
			}
			m_nextSteerTime = Time.time + this.steerInterval + Random.Range(-steerIntervalMargin, steerIntervalMargin);
		}

		// throttle
		if (Time.time > m_nextThrottleTime) {
			float forwardChance = throttleForwardRandom;
			
			float speed = rigidbody.velocity.magnitude;
			// With the defaults this chooses forward 1 percent of the time, or 0.4 percent when
			// the car is stopped, not braking and not in reverse, so it reverses almost always.
			if (speed < 0.1f && m_targetBrake < 0.001f && m_targetGear != -1)
				forwardChance *= 0.4f;

			if (Random.value < forwardChance) {
				// move forward
				m_targetGear= 1;
				m_targetThrottle = Random.value; //0.0 to 1.0
				m_targetBrake = 0.0f;
			}
			else {
				// move backward
				m_targetGear = -1;
				m_targetBrake = 0.0f;
				// Reverse throttle falls between 1 and 2.
				m_targetThrottle = Random.value + 1f;
			}
			m_nextThrottleTime = Time.time + this.throttleInterval + Random.Range(-throttleIntervalMargin, this.throttleIntervalMargin);
		}
	}

	void OnCollisionStay(Collision collision) {
		// Skips collision handling while the game is paused.
		if (Time.timeScale == 0)
			return;
		if (collision.gameObject.layer != ignoreDamageLayer && enabled==true && collision.gameObject != this.floor && collision.contacts.Length > 0)
		{

			// Each physics step of contact yaws the car 1 degree, which slowly turns it off the
			// obstacle.
			transform.Rotate(0,1.0f,0);
			if(collision.gameObject == this.player){
				state = States.RUNAWAY;
				// Touching the player makes the car flee for 3 seconds, or 0.25 seconds when
				// angry.
				this.next_state_change = this.angry ? Time.time + 0.25f : Time.time + 3f;

			}
			else{
				// A dot above 0.8 or below -0.8 is a front or rear hit and pulls the throttle
				// re-roll a quarter interval sooner (1.25 s by default). A dot between -0.4 and
				// 0.4 is a side hit and pulls the steer re-roll 0.5 s sooner.
				float dot = Vector3.Dot(this.transform.forward, collision.contacts[0].normal);
				if (dot > 0.8f || dot < -0.8f){
					m_nextThrottleTime -= this.throttleInterval * 0.25f;
				}

				if (dot > -0.4f && dot < 0.4f)
					m_nextSteerTime -= this.steerInterval * 0.25f;

				if(collision.gameObject.name == "PlayerCar"){ 

					this.m_nextRunAwayTime = 0;
					this.m_nextHomingTime = Time.time + 3.25f;
				}else{ 
					this.m_nextRunAwayTime = Time.maximumDeltaTime;
					this.m_nextHomingTime = Time.time + 2.25f;
				}
				state = States.COLLISION;
				// Other obstacles switch to random moves for 2 seconds, or 0.25 seconds when
				// angry.
				this.next_state_change = this.angry ? Time.time + 0.25f : Time.time + 2f;
			}
		}
		
	}

}
