using System;
using UnityEngine;

[Serializable]
public class WheelQuad : MonoBehaviour
{
	public bool driven;
	public float speed;
	public Car car;
	public CarAI carAI;

	/// <summary>
	/// Works only while its car (Car or CarAI, whichever set itself here) is grounded. A driven wheel
	/// moves the car at speed along the wheel's forward direction, keeping the vertical velocity. A
	/// wheel turned away from the car's axis turns the car's body about its up axis at the rate its
	/// sideways travel gives: car speed × sin(wheel angle) / distance from the car's centre, so the car
	/// follows its steered wheels.
	/// </summary>
	public virtual void FixedUpdate()
	{
		MonoBehaviour body = this.car ? (MonoBehaviour)this.car : this.carAI;
		if (!body || !(this.car ? this.car.grounded : this.carAI.grounded))
		{
			return;
		}
		Rigidbody carBody = body.rigidbody;
		if (this.driven)
		{
			Vector3 velocity = this.transform.forward * this.speed;
			velocity.y = carBody.velocity.y;
			carBody.velocity = velocity;
		}
		// The wheel's direction in the car's axes: its x is the sine of the wheel angle.
		float sine = (this.transform.localRotation * Vector3.forward).x;
		if (sine != 0)
		{
			Vector3 offset = body.transform.InverseTransformPoint(this.transform.position);
			float carSpeed = Vector3.Dot(carBody.velocity, body.transform.forward);
			// A wheel behind the centre turns the body the other way. The left and right wheel of an
			// axle each give half, so an axle turns the body at its rate once.
			float rate = carSpeed * sine / offset.magnitude * Mathf.Sign(offset.z) / 2;
			body.transform.Rotate(0, rate * Mathf.Rad2Deg * Time.deltaTime, 0);
		}
	}
}
