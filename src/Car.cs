/*
 * Simulates a player car's motor, steering, airborne tilting, wheel particles and engine pitch
 * from input axes on each physics step. Awake links the four WheelQuad scripts back to this car.
 * Start then marks the driven wheels and sets the center of mass. FixedUpdate turns throttle,
 * brake and reverse axes into a motor speed and passes it to the driven wheels. When the body tips
 * too far it calls Crash.StartCrash, which calls IsCrashed back; the next step cuts input, has
 * PlayerSpawn scan for a respawn point and destroys this car after 3 seconds.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Car : MonoBehaviour
{
	public Transform wheelFL;
	public Transform wheelFR;
	public Transform wheelBL;
	public Transform wheelBR;
	public Crash crash;
	public PlayerSpawn spawnScript;
	public Transform playerPrefab;
	
	public bool frontWheelSteering;
	public bool rearWheelSteering;
	public bool frontWheelDrive;
	public bool rearWheelDrive;
	
	public float maxSteeringAngle;
	public float highSpeed;
	
	public float motorMass=1;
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
	
	public float degs=50;
	public float dir;
	public float dis=30;
	
	public GameObject leftWheelP;
	public GameObject rightWheelP;

	public AudioClip motorSound;
	public float startingPitch = 0.8f;
	public float maxPitch = 1.5f;
	public float soundSpeed;
	public float airPitch = 0.05f;
	
	public bool animationBack;
	public bool onetime;
	
	public string searchTag = "Waypoint";
	
	public virtual void  Start (){
		// Offset of the marker object from the car's origin, assigned as the rigidbody's center of
		// mass.
		centerOfMassV3 = centerOfMassObject.transform.position - transform.position;
		rigidbody.centerOfMass = centerOfMassV3;
		
		// Half the collider's height; IsGrounded reaches 0.1 beyond it.
		distToGround = collider.bounds.extents.y;
		
		// Needs the wheel scripts filled in by Awake first; otherwise this dereferences null.
		if (frontWheelDrive)
			scriptWheelFL.driven = scriptWheelFR.driven = true;
		   
		if (rearWheelDrive)
		   scriptWheelBL.driven = scriptWheelBR.driven = true;	
		
		audio.pitch = startingPitch;
		spawnScript = (PlayerSpawn)GameObject.FindGameObjectWithTag("Spawn").GetComponent(typeof(PlayerSpawn));
	}

	/// <summary>
	/// Casts a ray from the car's position straight down, distToGround + 0.1 long, so only ground
	/// just under the collider counts.
	/// </summary>
	public virtual bool IsGrounded (){
		return Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f);
	}
	
	public virtual void  FixedUpdate (){
		float brake = 0;
		float back = 0;
		ridgidSpeed = rigidbody.velocity.magnitude;
		if (!crashed)
		{
			steeringInput = Input.GetAxis("Horizontal");
			motorInput = Input.GetAxis("Gass");
			brake = Input.GetAxis("Brake");
			back = Input.GetAxis("Backwards");
			// A pitch or roll strictly between 90 and 275 degrees counts as flipped. A roll of 100
			// crashes; 280 (that is, -80) does not.
			if(transform.eulerAngles.x < 275 && transform.eulerAngles.x > 90)
			{
				crash.StartCrash();
			}
			else if(transform.eulerAngles.z < 275 && transform.eulerAngles.z > 90)
			{
				crash.StartCrash();
			}
		}
		else
		{
			// Once crashed, throttle and steering stay zero, so the motor only coasts down by
			// drag.
			steeringInput = 0;
			motorInput = 0;
			// onetime makes the respawn scan and self-destruction start just once per car.
			if (!onetime)
			{
				spawnScript.StartCoroutine_Auto(spawnScript.ScanForTarget());
				StartCoroutine_Auto(DestroyObject());
				onetime = true;
			}
		}

		if(frontWheelSteering)
			wheelFL.localRotation = wheelFR.localRotation = Quaternion.LookRotation(new Vector3((steeringInput* (steeringAngle/90)), 0 , 1+-1* Mathf.Abs(steeringInput *(steeringAngle/90)) ));
		
		if(rearWheelSteering)
			wheelBL.localRotation = wheelBR.localRotation = Quaternion.LookRotation(new Vector3((-steeringInput* (steeringAngle/90)), 0 , 1+-1* Mathf.Abs(steeringInput *(steeringAngle/90)) ));
		
		if(frontWheelDrive || rearWheelDrive)
		{
			// Torque eases from maxTorque/30 at standstill to minTorque/30 at maxMotorSpeed,
			// scaled by throttle. With 60, 30, half of max speed and full throttle: lerp(2, 1,
			// 0.5) = 1.5.
			motorTorque = Mathf.Lerp(maxTorque/30, minTorque/30, motorSpeed / maxMotorSpeed) * Mathf.Abs(motorInput);
			if (motorTorque < 1)
			{
				// The floor of 1 keeps the drag step and AddForceOnMotor from dividing by zero or
				// a tiny torque.
				motorTorque = 1;
			}
			// Mathf.Lerp clamps its factor, so acceleration and brake strength fall linearly to
			// zero at maxMotorSpeed and stay zero beyond it.
			motorAccel = Mathf.Lerp(maxAcceleration, 0, motorSpeed / maxMotorSpeed);
			brakeAccel = Mathf.Lerp(maxBrake, 0, motorSpeed / maxMotorSpeed);
			
			// Steering lock narrows as speed rises: maxSteeringAngle 30 at speed 10 gives 15.
			steeringAngle = maxSteeringAngle - (motorSpeed +5);
			
			motorSpeed += motorInput * motorAccel / motorMass * Time.fixedDeltaTime;
			motorSpeed += brake * brakeAccel / motorMass * Time.fixedDeltaTime;
		}
		
		// Reverse works only through the Backwards axis near standstill, which fixes speed at -3.
		// Any other negative speed is clamped to 0.
		if (motorSpeed < 0.4f && back < 0)
		{
			motorSpeed = -3;
			animationBack = true;
		}
		else if (motorSpeed < 0)
		{
			motorSpeed = 0;
		}
		else
		{
			animationBack = false;	
		}
		
		// The wheels get this step's speed before drag is taken off below.
		if(frontWheelDrive)
			scriptWheelFL.speed = scriptWheelFR.speed = motorSpeed;
		
		if(rearWheelDrive)
			scriptWheelBL.speed = scriptWheelBR.speed = motorSpeed;
		
		// Drag takes off a share of speed each step. Speed 20, drag 1, torque 2, step 0.02 loses
		// 0.2.
		motorSpeed += -motorSpeed * motorDrag / motorTorque * Time.fixedDeltaTime;
		
		if (IsGrounded())
			grounded = true;
		    else
			grounded = false;

		// In the air, Horizontal rolls and Vertical pitches the body at degs degrees per second.
		// Inside FixedUpdate, Time.deltaTime returns the fixed step.
		if (Input.GetAxis("Horizontal") != 0 && grounded == false)
		{
			float dir = Input.GetAxis("Horizontal");
			transform.Rotate(0, 0, -dir * degs * Time.deltaTime);
		}
		
		if(Input.GetAxis("Vertical") !=  0 && grounded == false)
		{
			float dir = Input.GetAxis("Vertical");
			transform.Rotate(dir * degs * Time.deltaTime , 0, 0);
		}
		// Dust shows only when grounded and above speed 10. At exactly 10 none of these checks
		// applies, so the emitters keep their last state.
		if(grounded == true && motorSpeed > 10)
		{
			leftWheelP.particleEmitter.enabled = true;
			rightWheelP.particleEmitter.enabled = true;
		}
		if(grounded == false)
		{
			leftWheelP.particleEmitter.enabled = false;
			rightWheelP.particleEmitter.enabled = false;
		}
		if(motorSpeed < 10)
		{
			leftWheelP.particleEmitter.enabled = false;
			rightWheelP.particleEmitter.enabled = false;
		}
		// Pitch rises by 1 for every 22 units of motor speed: at speed 11 with startingPitch 0.8
		// it is 1.3, plus airPitch when airborne.
		soundSpeed = (motorSpeed / 22);
		
		if (grounded)
		{
			audio.pitch = startingPitch + soundSpeed;	
		}
		if(grounded == false)
		{
			audio.pitch = startingPitch + soundSpeed + airPitch;	
		}
	}
	
	public virtual void  AddForceOnMotor ( float force  ){
		// The push is divided by the current torque, so the same force changes speed less when
		// torque is high.
		motorSpeed += force/ motorTorque;
	}
	
	public virtual void  IsCrashed (){
		// FixedUpdate acts on this flag from the next physics step on.
		crashed = true;
	}
	
	public virtual IEnumerator  DestroyObject (){
		yield return new WaitForSeconds(3);	
		Destroy(gameObject);
	}
	
    /// <summary>
    /// Scans every object tagged searchTag and keeps the smallest squared distance, which avoids
    /// square roots. It returns null when none exist, and the first one found on a tie.
    /// </summary>
    public virtual Transform  GetNearestTaggedObject (){
        float distance = Mathf.Infinity;
        GameObject[]  gos = GameObject.FindGameObjectsWithTag(searchTag);
        Transform pos = null;
        for (int i = 0, i2 = gos.Length; i < i2; i++) {
            Vector3 diff = (gos[i].transform.position - transform.position);
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance) {
                pos = gos[i].transform;
                distance = curDistance;
            }
        }
        return pos;
    }
	
	
	public virtual void  Awake (){
		// Awake runs before any Start, so these links exist before Start sets the driven flags.
		scriptWheelFL= (WheelQuad)wheelFL.GetComponent(typeof(WheelQuad));
		scriptWheelFR= (WheelQuad)wheelFR.GetComponent(typeof(WheelQuad));
		scriptWheelBL= (WheelQuad)wheelBL.GetComponent(typeof(WheelQuad));
		scriptWheelBR= (WheelQuad)wheelBR.GetComponent(typeof(WheelQuad));
		scriptWheelFL.car = this;
		scriptWheelFR.car = this;
		scriptWheelBL.car = this;
		scriptWheelBR.car = this;		
	}
	
	
	
}
