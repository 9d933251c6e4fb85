/*
 * Drives a rider's animation from the steering value CarAI computes, cross-fading to a left or
 * right lean clip or back to idle.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationScript_AI : MonoBehaviour
{
	public float crossFadeTime;
	public float steeringInput;
	public float leanInput;
	public CarAI carAI;

	public virtual void Start()
	{
		this.animation["idle"].layer = 0;
		this.animation["links"].layer = 0;
		this.animation["rechts"].layer = 0;
		this.animation["voor"].layer = 0;
		this.animation["achter"].layer = 0;
		this.animation["jump"].layer = 0;
		this.animation["idle"].wrapMode = WrapMode.Loop;
		// ClampForever holds each lean clip on its last frame until another cross-fade replaces
		// it.
		this.animation["links"].wrapMode = WrapMode.ClampForever;
		this.animation["rechts"].wrapMode = WrapMode.ClampForever;
		this.animation["voor"].wrapMode = WrapMode.ClampForever;
		this.animation["achter"].wrapMode = WrapMode.ClampForever;
		this.animation["jump"].wrapMode = WrapMode.ClampForever;
	}

	public virtual void Update()
	{
		this.steeringInput = this.carAI.inputSteer;
		// Below -0.6 this fades to "links". The right-hand check below is separate, so a value
		// like -0.8 also reaches its else branch, but it is not exactly 0, so "links" keeps
		// playing.
		if (!(this.steeringInput >= - 0.6f))
		{
			this.animation.CrossFade("links", 0.2f);
		}
		if (!(this.steeringInput <= 0.6f))
		{
			this.animation.CrossFade("rechts", 0.2f);
		}
		else
		{
			// Idle is chosen only at exactly 0, so a value like 0.3 keeps whichever clip was faded
			// in last.
			if (this.steeringInput == 0)
			{
				this.animation.CrossFade("idle", 0.2f);
			}
		}
	}
}
