/*
 * Drives a race through the Play harness and checks how the player's bike, the camera and the
 * pause menu respond. Each test starts a race with Race, sometimes picking a rider by number. It
 * then passes Run a sequence of string commands: wait, axis, push, key and click. Each wait lets
 * simulated time pass before the asserts that follow it. The common 3.2 second wait before
 * throttle goes past the moment, between 2.9 and 3.1 s, when TrackTests sees the start gate fall.
 * A destroyed Unity object converts to false, and that is how these tests see that a rider, car,
 * ragdoll or scene was replaced.
 */
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	/// <summary>
	/// The camera is read afresh on every access, so it is still found after the scene reloads.
	/// </summary>
	SmoothFollow Follow => Get<SmoothFollow>("MainCamera");

	[Theory]
	[InlineData(1, "Melvenia")]
	[InlineData(2, "Velroro")]
	[InlineData(3, "Allazo")]
	[InlineData(4, "Jalnevex")]
	public void ThePickedRiderSpawnsLandsAndTheCameraFollowsIt(int rider, string name)
	{
		Car car = Race(rider);
		Assert.Equal(name + "(Clone)", car.name);
		// At the spawn point, less one fixed step of fall.
		Near(Find("Spawn").transform.position, car.transform.position + new Vector3(0, 0.0039f, 0));
		// At 0.16 s the camera has no target yet, but by 0.26 s it has one. This brackets the
		// moment the camera picks up the spawned car.
		Run("wait 0.16");
		Assert.False(Follow.target);
		Run("wait 0.1");
		Assert.Same(car.transform, Follow.target);
		Run("wait 1");
		Assert.True(car.grounded);
		// After one second the car is grounded and rests with its pivot at y 0.5. The camera sits
		// about 6 units behind it on z.
		Assert.Equal(0.5f, car.transform.position.y, 3);
		Assert.Equal(car.transform.position.z - 6, Follow.transform.position.z, 1);
	}

	[Fact]
	public void GassRaisesMotorSpeedAndTheWheelsMoveTheCarForwardAtIt()
	{
		Car car = Race();
		Run("wait 3.2", "axis Gass 1", "wait 2");
		Assert.InRange(car.motorSpeed, 12, 17);
		Assert.Equal(car.motorSpeed, car.rigidbody.velocity.z, 0);
		Assert.InRange(car.transform.position.z, 15, 30);
		Assert.Equal(0, car.transform.position.x, 3);
		Assert.True(car.leftWheelP.particleEmitter.enabled);
		// Engine pitch is 0.8 plus motorSpeed / 22. At a motorSpeed of 15, that gives 0.8 + 0.68 =
		// 1.48.
		Assert.Equal(0.8f + car.motorSpeed / 22, car.audio.pitch, 1);
	}

	[Fact]
	public void HorizontalTurnsBrakeSlowsAndBackwardsReversesWhenNearlyStopped()
	{
		Car car = Race();
		Run("wait 3.2", "axis Gass 1", "wait 1", "axis Horizontal 1", "wait 0.2");
		Assert.InRange(car.transform.eulerAngles.y, 10, 90);
		Assert.True(car.rigidbody.velocity.x > 0);
		// Backwards is held at the same time as Brake, so reversing can begin as soon as the speed
		// drops low enough.
		Run("axis Horizontal 0", "axis Gass 0", "axis Backwards -1", "axis Brake 1", "wait 0.2");
		Assert.InRange(car.motorSpeed, 5, 12);
		Assert.False(car.leftWheelP.particleEmitter.enabled);
		Run("wait 1.5");
		// Reverse settles at a motorSpeed just above -3, and the velocity points against the car's
		// forward direction.
		Assert.InRange(car.motorSpeed, -3, -2.9f);
		Assert.True(car.animationBack);
		Assert.True(Vector3.Dot(car.rigidbody.velocity, car.transform.forward) < -2.5f);
	}

	[Fact]
	public void InTheAirDustIsOffThePitchRisesAndTheAxesRollAndPitchTheCar()
	{
		Car car = Race();
		// An upward push of 6 lifts the car off the ground. The airborne pitch adds 0.05 on top of
		// the ground formula.
		Run("wait 3.2", "axis Gass 1", "wait 2", "push Player 0 6 0", "wait 0.1");
		Assert.False(car.grounded);
		Assert.False(car.leftWheelP.particleEmitter.enabled);
		Assert.Equal(0.8f + car.motorSpeed / 22 + 0.05f, car.audio.pitch, 3);
		Run("axis Vertical 1", "wait 0.2");
		// In the air, Vertical 1 pitches the car to 10 degrees and Horizontal 1 rolls it to 350,
		// which is -10 degrees.
		Assert.Equal(10, car.transform.eulerAngles.x, 0);
		Run("axis Vertical 0", "axis Horizontal 1", "wait 0.2");
		Assert.Equal(350, car.transform.eulerAngles.z, 0);
	}

	[Fact]
	public void AFlipSwapsTheRiderForTheRagdollThenTheSameRiderRespawnsAtTheNearestWaypoint()
	{
		Car car = Race(4);
		Run("wait 3.2", "axis Gass 1", "wait 1.5", "axis Gass 0", "push Player 0 12 0", "axis Vertical 1", "wait 1.8");
		// The rider is taken before the crash, so the next assert can see that this same object
		// was destroyed.
		Transform rider = car.transform.Find("Rider");
		Run("wait 0.1", "axis Vertical 0");
		Assert.True(car.crashed);
		Assert.False(rider);
		// The ragdoll takes the rider's pose, part by part, not the prefab's.
		GameObject ragdoll = GameObject.Find("Ragdoll(Clone)");
		Near(new Vector3(0, 0.9f, 0), ragdoll.transform.Find("Head").localPosition);
		// The ragdoll lies nearly flat, pitched between 80 and 90 degrees.
		Assert.InRange(ragdoll.transform.eulerAngles.x, 80, 90);
		// After 3.1 s the ragdoll and the wrecked car are both gone, and a new car tagged Player
		// has been spawned with the same rider.
		Run("wait 3.1");
		Assert.False(ragdoll);
		Assert.False(car);
		Car next = Get<Car>("Player");
		Assert.Equal("Jalnevex(Clone)", next.name);
		// The wreck lay at about (0, 57), nearest to the second waypoint.
		Vector3 waypoint = GameObject.Find("Waypoint2").transform.position;
		// Only x and z are matched to the waypoint; the respawn height is not checked.
		Assert.Equal(waypoint.x, next.transform.position.x);
		Assert.Equal(waypoint.z, next.transform.position.z);
		Run("wait 0.1");
		Assert.Same(next.transform, Follow.target);
	}

	[Fact]
	public void RollingPastNinetyDegreesCrashesToo()
	{
		Car car = Race();
		// Holding Horizontal -1 while airborne rolls the car. The crash comes between 1.7 s and
		// 2.2 s after the push.
		Run("wait 0.2", "push Player 0 15 0", "axis Horizontal -1", "wait 1.5");
		Assert.False(car.crashed);
		Run("wait 0.5");
		Assert.True(car.crashed);
	}

	[Fact]
	public void AboveThirteenTheCameraBacksOffAndTurnsFasterOnceMoving()
	{
		Car car = Race();
		Run("wait 0.5");
		// Damping is 1 while the car stands still and 4 once it moves.
		Assert.Equal(1, Follow.rotationDamping);
		Run("wait 2.7", "axis Gass 1", "wait 4");
		Assert.Equal(4, Follow.rotationDamping);
		// The follow distance grows by one unit for every 5 of speed above 13. At a ridgidSpeed of
		// 18, the goal is 6 + 1 = 7.
		float goal = 6 + (car.ridgidSpeed - 13) / 5;
		Assert.InRange(Follow.currentDistance, goal - 0.05f, goal + 0.05f);
	}

	[Fact]
	public void StoppedAfterATurnTheCameraSwingsBehindTheCarsFacing()
	{
		Car car = Race();
		Run("wait 3.2", "axis Gass 1", "wait 1", "axis Horizontal 1", "wait 0.4", "axis Horizontal 0", "axis Gass 0", "axis Brake 1", "wait 3");
		Assert.Equal(Vector3.zero, car.rigidbody.velocity);
		// Once the car is stopped, the camera's yaw is within 2 degrees of the car's yaw.
		Assert.InRange(Follow.transform.eulerAngles.y, car.transform.eulerAngles.y - 2, car.transform.eulerAngles.y + 2);
	}

	[Fact]
	public void EscapePausesAndResumeLetsTimeRunAgain()
	{
		Car car = Race();
		Run("wait 1", "key escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Contains("Button \"Resume\"", Host.drawn);
		// While time is paused, throttle input leaves motorSpeed at 0.
		Run("axis Gass 1", "wait 1");
		Assert.Equal(0, car.motorSpeed);
		Run("click Resume", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.False(Get<PauseMenuScript>("Control").enabled);
		Assert.DoesNotContain("Button \"Resume\"", Host.drawn);
	}

	[Fact]
	public void RestartReloadsTheTrackAndMainMenuLoadsTheMenuBothUnpaused()
	{
		Car car = Race();
		// Restart destroys the old car, reloads "Scene" and clears the pause state.
		Run("key escape", "click Restart");
		Assert.False(car);
		Assert.Equal("Scene", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Run("wait 0.1", "key escape", "click Main Menu");
		Assert.Equal("Mainmenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void TheHandlebarFollowsTheFrontWheelMirrored()
	{
		Car car = Race();
		Run("axis Horizontal 1", "wait 0.1");
		Transform bar = car.transform.Find("Handlebar");
		Assert.True(car.wheelFL.localRotation.y > 0.1f);
		// The handlebar's y rotation component is the negative of the front wheel's, matched to 6
		// decimals.
		Assert.Equal(-car.wheelFL.localRotation.y, bar.localRotation.y, 6);
	}
}
