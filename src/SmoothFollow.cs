/*
 * Camera rig that each LateUpdate sits behind and above the Player-tagged car, easing toward the
 * wanted yaw, height and distance. The target and car are looked up 0.2 seconds after start.
 * SetTarget, which PlayerSpawn sends after a respawn, repeats that lookup. Speed from the car's
 * rigidbody widens the distance above smoothStart and picks the rotation damping.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
[System.Serializable]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public Car car;
	
	public float targetHeight=0;
	
	public float currentDistance = 10F;
	public float minDistance;
	public float zoomSmoothing;
	
	public int smoothStart = 13;
	
	public float height = 5F;
	
	public float distanceDamping = 2F;
	public float heightDamping = 2F;
	public float rotationDamping = 3F;
	
	public float turnFromInput;
	
	public virtual void  OnNetworkLoadedLevel (){
		target = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public virtual IEnumerator Start (){
		// The wait gives PlayerSpawn's Start time to instantiate the car before the tag lookup.
		yield return new WaitForSeconds(0.2f);
		FindTarget();
    }
	
	public virtual void FindTarget (){
		target = GameObject.FindGameObjectWithTag("Player").transform;
		car = (Car)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Car));
	}
	
	public virtual void  LateUpdate (){
		if (!target) return;
		// Above speed smoothStart (13) the camera backs off: at speed 23 the goal distance is
		// minDistance + 2.
		if (car.ridgidSpeed > smoothStart)
		{
			zoomSmoothing = (car.ridgidSpeed - smoothStart) / 5;
			float tempDistance = minDistance + zoomSmoothing ;
			
			// Distance changes only above smoothStart, so at lower speed it keeps its last value.
			// Damping 2 at 60 fps closes about 3 percent of the gap per frame.
			currentDistance = Mathf.Lerp (currentDistance, tempDistance, distanceDamping * Time.deltaTime);
		}
		// At exactly 0.5 neither branch runs, and the damping stays unchanged.
		if (car.ridgidSpeed < 0.5f)
		{
			rotationDamping = 1;
		}
		if (car.ridgidSpeed > 0.5f)
		{
			rotationDamping = 4;
		}
		
		// Follows the direction of travel rather than the car's facing; with no level travel,
		// which gives no direction, it takes the car's facing.
		Vector3 travel = target.rigidbody.velocity;
		travel.y = 0;
		float wantedRotationAngle = (travel.sqrMagnitude > 0 ? Quaternion.LookRotation(travel) : target.rotation).eulerAngles.y;
		// turnFromInput offsets the yaw in proportion to steering input.
		wantedRotationAngle += Input.GetAxis("Horizontal") * turnFromInput;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
	
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	
		// Quaternion.EulerAngles takes radians, hence the conversion.
		Quaternion currentRotation = Quaternion.EulerAngles(0, currentRotationAngle * Mathf.Deg2Rad, 0);
			
		Vector3 pos = target.position;
		pos.y += targetHeight;
		
		transform.position = pos;
		// The camera steps currentDistance back along the eased yaw, then its height is swapped
		// for the eased one. The distance is therefore measured on the level.
		transform.position -= currentRotation * Vector3.forward * currentDistance;
	
		Vector3 position = transform.position;
		position.y = currentHeight;
		transform.position = position;
	
		transform.LookAt (pos);
	}
	
	
	public virtual void  SetTarget ( Transform t  ){
		// The parameter is ignored; the target is found again by tag.
		FindTarget();
	}
	
}
