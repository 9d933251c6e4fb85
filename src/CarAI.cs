/*
 * Steers and drives a vehicle around a loop of waypoints, simulating a simple motor speed that it
 * hands to four WheelQuad components each physics step. Awake links the wheels back to this
 * component and marks the driven ones, and Start sets the center of mass and collects the
 * waypoints. FixedUpdate turns the waypoint direction into wheel angles and motor speed, and also
 * handles rotation in the air, particles and engine pitch. Tilting past set limits calls Crash_AI,
 * which calls IsCrashed, so later steps zero steering and motor input.
 */
using System;
using UnityEngine;

[Serializable]
public class CarAI : MonoBehaviour
{
	public Transform wheelFL;
	public Transform wheelFR;
	public Transform wheelBL;
	public Transform wheelBR;
	public Crash_AI crash;
	public Transform playerPrefab;
	public bool frontWheelSteering;
	public bool rearWheelSteering;
	public bool frontWheelDrive;
	public bool rearWheelDrive;
	public GameObject waypointContainer;
	/// <summary>
	/// Child transforms of waypointContainer in the order GetComponentsInChildren returns them;
	/// currentWaypoint indexes into this list and wraps to 0.
	/// </summary>
	private UnityScript.Lang.Array waypoints;
	private int currentWaypoint;
	public float inputSteer;
	private float inputTorque;
	public float maxSteeringAngle;
	public float highSpeed;
	public float motorMass;
	public float motorDrag;
	public float maxAcceleration;
	public float maxBrake;
	public float maxMotorSpeed;
	public float minTorque;
	public float maxTorque;
	public float brakeSpeed;
	public Transform centerOfMassObject;
	public Vector3 centerOfMassV3;
	private WheelQuad scriptWheelFL;
	private WheelQuad scriptWheelFR;
	private WheelQuad scriptWheelBL;
	private WheelQuad scriptWheelBR;
	public float steeringInput;
	public float motorInput;
	public float motorTorque;
	public float motorAccel;
	public float motorSpeed;
	public float ridgidSpeed;
	public float brakeAccel;
	public float steeringAngle;
	public float distToGround;
	public bool grounded;
	public bool crashed;
	public bool clutch;
	public float degs;
	public float dir;
	public float dis;
	public GameObject leftWheelP;
	public GameObject rightWheelP;
	public AudioClip motorSound;
	public float startingPitch;
	public float maxPitch;
	public float soundSpeed;
	public float airPitch;

	public CarAI()
	{
		this.motorMass = 1f;
		this.degs = 50;
		this.dis = 30;
		this.startingPitch = 0.4f;
		this.maxPitch = 1.5f;
		this.airPitch = 0.5f;
	}

	public virtual void Start()
	{
		this.centerOfMassV3 = this.centerOfMassObject.transform.position - this.transform.position;
		this.rigidbody.centerOfMass = this.centerOfMassV3;
		// Half the collider's height, so the IsGrounded ray, reaching 0.1 past it, only hits
		// ground just below the bottom.
		this.distToGround = this.collider.bounds.extents.y;
		this.GetWaypoints();
	}

	public virtual bool IsGrounded()
	{
		return Physics.Raycast(transform.position, - Vector3.up, this.distToGround + 0.1f);
	}

	public virtual void FixedUpdate()
	{
		// brakeInput mirrors inputTorque and stays 0 after a crash. A negative torque, with the
		// waypoint behind the car, makes both the motor and brake terms slow the motor.
		float brakeInput = 0;
		this.ridgidSpeed = this.rigidbody.velocity.magnitude;
		if (!this.crashed)
		{
			this.steeringInput = this.inputSteer;
			this.motorInput = this.inputTorque;
			brakeInput = this.inputTorque;
			this.NavigateToWaypoint();
			// A pitch (x) between 90 and 275 degrees counts as flipped. eulerAngles lie in 0–360,
			// so 120 crashes while 350 does not. The z check below applies the same band to roll.
			if (!(this.transform.eulerAngles.x >= 275) && !(this.transform.eulerAngles.x <= 90))
			{
				this.crash.StartCrash();
			}
			else if (!(this.transform.eulerAngles.z >= 275))
			{
				if (!(this.transform.eulerAngles.z <= 90))
				{
					this.crash.StartCrash();
				}
			}
		}
		else
		{
			this.steeringInput = 0;
			this.motorInput = 0;
		}
		if (this.frontWheelSteering)
		{
			// Each wheel is aimed along a vector whose x is the input times steeringAngle/90. For
			// example, input 0.5 with angle 45 gives (0.25, 0, 0.75). steeringAngle here is the
			// value left by the previous step, since it is recomputed further down.
			this.wheelFL.localRotation = this.wheelFR.localRotation = Quaternion.LookRotation(new Vector3(this.steeringInput * (this.steeringAngle / 90), 0, 1 + - 1 * Mathf.Abs(this.steeringInput * (this.steeringAngle / 90))));
		}
		if (this.rearWheelSteering)
		{
			// Rear wheels take the negated x, so they turn opposite to the front wheels.
			this.wheelBL.localRotation = this.wheelBR.localRotation = Quaternion.LookRotation(new Vector3(- this.steeringInput * (this.steeringAngle / 90), 0, 1 + - 1 * Mathf.Abs(this.steeringInput * (this.steeringAngle / 90))));
		}
		if (this.frontWheelDrive || this.rearWheelDrive)
		{
			// Torque falls from maxTorque/30 toward minTorque/30 as motorSpeed nears maxMotorSpeed
			// and is scaled by the size of the input. It is raised to at least 1 because it
			// divides the drag term and AddForceOnMotor.
			this.motorTorque = Mathf.Lerp(this.maxTorque / 30, this.minTorque / 30, this.motorSpeed / this.maxMotorSpeed) * Mathf.Abs(this.motorInput);
			if (!(this.motorTorque >= 1))
			{
				this.motorTorque = 1;
			}
			this.motorAccel = Mathf.Lerp(this.maxAcceleration, 0, this.motorSpeed / this.maxMotorSpeed);
			this.brakeAccel = Mathf.Lerp(this.maxBrake, 0, this.motorSpeed / this.maxMotorSpeed);
			// The steering range narrows as speed rises: a maxSteeringAngle of 40 at speed 10
			// gives 25 degrees.
			this.steeringAngle = this.maxSteeringAngle - (this.motorSpeed + 5);
			this.motorSpeed += this.motorInput * this.motorAccel / this.motorMass * Time.fixedDeltaTime;
			this.motorSpeed += brakeInput * this.brakeAccel / this.motorMass * Time.fixedDeltaTime;
			if (!(this.motorSpeed >= 0))
			{
				this.motorSpeed = 0;
			}
			if (this.frontWheelDrive)
			{
				this.scriptWheelFL.speed = this.scriptWheelFR.speed = this.motorSpeed;
			}
			if (this.rearWheelDrive)
			{
				this.scriptWheelBL.speed = this.scriptWheelBR.speed = this.motorSpeed;
			}
			// Drag is applied after the wheels have received their speed, so it first shows on the
			// next step. Higher torque means less drag loss.
			this.motorSpeed += - this.motorSpeed * this.motorDrag / this.motorTorque * Time.fixedDeltaTime;
		}
		if (this.IsGrounded())
		{
			this.grounded = true;
		}
		else
		{
			this.grounded = false;
		}
		float axisInput;
		// While airborne, the player's axes rotate the car directly, at degs degrees per second.
		if (Input.GetAxis("Horizontal") != 0 && !this.grounded)
		{
			axisInput = Input.GetAxis("Horizontal");
			this.transform.Rotate(0, 0, - axisInput * this.degs * Time.deltaTime);
		}
		if (Input.GetAxis("Vertical") != 0 && !this.grounded)
		{
			axisInput = Input.GetAxis("Vertical");
			this.transform.Rotate(axisInput * this.degs * Time.deltaTime, 0, 0);
		}
		if (Input.GetKeyDown(KeyCode.R))
		{
			Application.LoadLevel("Scene");
		}
		if (Input.GetKeyDown(KeyCode.C))
		{
			this.clutch = true;
			this.motorInput = 0;
		}
		// Releasing C while grounded and under speed 5 adds a kick of 5 to motor speed.
		if (Input.GetKeyUp(KeyCode.C) && this.grounded && !(this.motorSpeed >= 5))
		{
			this.clutch = false;
			this.motorSpeed += 5;
		}
		// Wheel particles run only on the ground above speed 10. The checks below switch them off
		// in the air or under 10, and exactly 10 on the ground leaves them as they were.
		if (this.grounded)
		{
			if (!(this.motorSpeed <= 10))
			{
				this.leftWheelP.particleEmitter.enabled = true;
				this.rightWheelP.particleEmitter.enabled = true;
			}
		}
		if (!this.grounded)
		{
			this.leftWheelP.particleEmitter.enabled = false;
			this.rightWheelP.particleEmitter.enabled = false;
		}
		if (!(this.motorSpeed >= 10))
		{
			this.leftWheelP.particleEmitter.enabled = false;
			this.rightWheelP.particleEmitter.enabled = false;
		}
		// Pitch rises by 1 for every 18 units of motor speed, plus airPitch while airborne. For
		// example, speed 9 on the ground gives 0.4 + 0.5 = 0.9 with the default startingPitch.
		this.soundSpeed = this.motorSpeed / 18;
		if (this.grounded)
		{
			this.audio.pitch = this.startingPitch + this.soundSpeed;
		}
		if (!this.grounded)
		{
			this.audio.pitch = this.startingPitch + this.soundSpeed + this.airPitch;
		}
	}

	public virtual void AddForceOnMotor(float force)
	{
		// The push is divided by the current motorTorque, so the same force changes speed less at
		// high torque.
		this.motorSpeed += force / this.motorTorque;
	}

	public virtual void IsCrashed()
	{
		this.crashed = true;
	}

	public virtual void GetWaypoints()
	{
		UnityScript.Lang.Array children = (UnityScript.Lang.Array)this.waypointContainer.GetComponentsInChildren(typeof(Transform));
		this.waypoints = new UnityScript.Lang.Array();
		foreach (Transform child in children)
		{
			if (child != this.waypointContainer.transform)
			{
				this.waypoints[this.waypoints.length] = child;
			}
		}
	}

	public virtual void NavigateToWaypoint()
	{
		Transform waypoint = (Transform)this.waypoints[this.currentWaypoint];
		// The target is flattened to the car's own height, so only horizontal direction counts.
		Vector3 desiredLocalPos = this.transform.InverseTransformPoint(new Vector3(waypoint.position.x, this.transform.position.y, waypoint.position.z));
		// x divided by distance is the sine of the angle to the target: 1 when it is fully to the
		// right, negative when it is to the left.
		this.inputSteer = desiredLocalPos.x / desiredLocalPos.magnitude;
		// Throttle is given only when the target lies within about 30 degrees of straight ahead,
		// reduced by the steer amount. For example, steer 0.3 with a forward value of 0.95 gives
		// 0.65.
		if (!(Mathf.Abs(this.inputSteer) >= 0.5f))
		{
			this.inputTorque = desiredLocalPos.z / desiredLocalPos.magnitude - Mathf.Abs(this.inputSteer);
		}
		else
		{
			this.inputTorque = 0;
		}
		// Within 20 units the next waypoint becomes the target, wrapping to the first after the
		// last.
		if (!(desiredLocalPos.magnitude >= 20))
		{
			this.currentWaypoint++;
			if (this.currentWaypoint >= this.waypoints.length)
			{
				this.currentWaypoint = 0;
			}
		}
	}

	public virtual void Awake()
	{
		// Each wheel must carry a WheelQuad. The back reference and driven flags are set here in
		// Awake, before FixedUpdate uses them.
		this.scriptWheelFL = (WheelQuad)this.wheelFL.GetComponent(typeof(WheelQuad));
		this.scriptWheelFR = (WheelQuad)this.wheelFR.GetComponent(typeof(WheelQuad));
		this.scriptWheelBL = (WheelQuad)this.wheelBL.GetComponent(typeof(WheelQuad));
		this.scriptWheelBR = (WheelQuad)this.wheelBR.GetComponent(typeof(WheelQuad));
		this.scriptWheelFL.carAI = this;
		this.scriptWheelFR.carAI = this;
		this.scriptWheelBL.carAI = this;
		this.scriptWheelBR.carAI = this;
		if (this.frontWheelDrive)
		{
			this.scriptWheelFL.driven = this.scriptWheelFR.driven = true;
		}
		if (this.rearWheelDrive)
		{
			this.scriptWheelBL.driven = this.scriptWheelBR.driven = true;
		}
	}
}
