/*
 * Checks the track around the player: the AI riders, the start gate, the resettable obstacle, the
 * ad boards, the waypoint gizmos and the reload key. Each test starts a race and advances it with
 * Run commands. Private reads an AI's private fields by name, so its waypoint list, waypoint index
 * and torque can be asserted directly. The AI tests follow one rider through waypoint order,
 * throttle, steering animation, crash and clutch.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : Play
{
	[Fact]
	public void AIRidersReadTheWaypointsInHierarchyOrderAndLapTheLoop()
	{
		Race();
		CarAI ai = Get<CarAI>("Rider AI 1");
		// The waypoints must come back as Waypoint1 through Waypoint12, in hierarchy order.
		UnityScript.Lang.Array waypoints = (UnityScript.Lang.Array)Private(ai, "waypoints");
		Assert.Equal(Enumerable.Range(1, 12).Select(i => "Waypoint" + i), waypoints.Cast<Transform>().Select(t => t.name));
		List<int> reached = new List<int> { 0 };
		// Steps 0.02 s at a time for up to 2000 frames, which is 40 s of simulated time. It
		// records each change of currentWaypoint and stops at 13 entries.
		for (int frame = 0; frame < 2000 && reached.Count < 13; frame++)
		{
			Run("wait 0.02");
			int now = (int)Private(ai, "currentWaypoint");
			// A value is added only when it differs from the last one recorded, so each waypoint
			// shows up once per visit.
			if (now != reached[^1]) reached.Add(now);
		}
		// A full lap reads 0, 1, … 11 and then wraps back to 0.
		Assert.Equal(Enumerable.Range(0, 12).Append(0), reached);
	}

	[Fact]
	public void AIRidersGiveThrottleOnlyWhileTheWaypointIsAhead()
	{
		Race();
		CarAI turned = Get<CarAI>("Rider AI 1"), ahead = Get<CarAI>("Rider AI 2");
		// Turning the rider 90 degrees to the right puts its waypoint on its left. The AI should
		// then steer hard left and give no torque.
		turned.transform.Rotate(0, 90, 0);
		Run("wait 0.02");
		Assert.True(turned.inputSteer < -0.9f);
		Assert.Equal(0f, Private(turned, "inputTorque"));
		Assert.InRange((float)Private(ahead, "inputTorque"), 0.5f, 1);
	}

	[Fact]
	public void TheAIRiderLeansLeftBelowMinusPointSixRightAbovePointSixAndIdlesAtZero()
	{
		Race();
		CarAI ai = Get<CarAI>("Rider AI 1");
		Animation model = ai.transform.Find("Rider").Find("Model").animation;
		// Crashed, the AI no longer steers itself, so the test sets its steering.
		ai.crashed = true;
		(float steer, string clip)[] steps = { (-0.7f, "links"), (0.3f, "links"), (0.7f, "rechts"), (0, "idle") };
		foreach ((float steer, string clip) in steps)
		{
			ai.inputSteer = steer;
			Run("wait 0.02");
			Assert.Equal(clip, model.playing);
		}
	}

	[Fact]
	public void AnAIRiderTurnedOverIsReplacedByItsRagdollAndItsCarStops()
	{
		Race();
		CarAI ai = Get<CarAI>("Rider AI 1");
		Run("push Rider AI 1 0 12 0", "axis Horizontal 1", "wait 2", "axis Horizontal 0");
		Assert.True(ai.crashed);
		Assert.Null(ai.transform.Find("Rider"));
		GameObject ragdoll = GameObject.Find("Ragdoll(Clone)");
		Near(new Vector3(0, 0.9f, 0), ragdoll.transform.Find("Head").localPosition);
		Run("wait 3");
		Assert.False(ragdoll);
		Assert.True(ai);
		// The AI survives its crash, but its motor and steering inputs are held at 0.
		Assert.Equal(0, ai.motorInput);
		Assert.Equal(0, ai.steeringInput);
	}

	[Fact]
	public void TheGateHoldsTheRidersUntilStartTimeThenFallsAndLetsThemPass()
	{
		Race();
		Animation gate = Get<Animation>("StartGate");
		Transform ai = Find("Rider AI 1").transform;
		Run("wait 2.9");
		// At 2.9 s the gate has not moved, and the riders stand pressed against it between z 2 and
		// 2.3.
		Assert.InRange(ai.position.z, 2, 2.3f);
		Assert.Null(gate.playing);
		Assert.False(gate.gameObject.collider.isTrigger);
		Run("wait 0.2");
		Assert.Equal("fall", gate.playing);
		// Once it falls, the gate's collider becomes a trigger, so the riders pass through it.
		Assert.True(gate.gameObject.collider.isTrigger);
		Run("wait 2");
		Assert.Equal("fall", gate.playing);
		// Two seconds later, "fall" has stopped at time 1 and is still reported as playing.
		Assert.Equal(1, gate["fall"].time);
		Assert.True(ai.position.z > 10);
	}

	[Fact]
	public void TheObstacleIsBackTenSecondsAfterItEntersTheZone()
	{
		Race();
		Transform obstacle = Find("Obstacle").transform;
		// At 10.1 s the pushed obstacle is still far off, past x -50. By 10.5 s it is back at its
		// start, with no rotation or velocity.
		Run("push Obstacle -5 0 0", "wait 10.1");
		Assert.True(obstacle.position.x < -50);
		Run("wait 0.4");
		Assert.Equal(new Vector3(-10, 0.5f, 15), obstacle.position);
		Assert.Equal(Quaternion.identity, obstacle.rotation);
		Assert.Equal(Vector3.zero, obstacle.rigidbody.velocity);
	}

	[Fact]
	public void OnlyAnObjectTaggedObjectStartsTheReset()
	{
		Race();
		Transform obstacle = Find("Obstacle").transform;
		// Without the Object tag, the obstacle is not reset even after 11 s.
		obstacle.gameObject.tag = "Untagged";
		Run("push Obstacle -5 0 0", "wait 11");
		Assert.True(obstacle.position.x < -50);
	}

	[Fact]
	public void RReloadsTheTrack()
	{
		Race();
		GameObject spawn = Find("Spawn");
		Run("key r");
		// The Spawn found before the reload is destroyed, and a new one exists in the reloaded
		// scene.
		Assert.False(spawn);
		Assert.Equal("Scene", Application.loadedLevelName);
		Assert.True(Find("Spawn"));
	}

	[Fact]
	public void ReleasingTheClutchOnTheGroundBelowFiveKicksTheAIRider()
	{
		Race();
		CarAI ai = Get<CarAI>("Rider AI 1");
		Run("key c");
		Assert.True(ai.clutch);
		float speed = ai.motorSpeed;
		Run("wait 0.02");
		Assert.False(ai.clutch);
		// Releasing the clutch below a motorSpeed of 5 adds a kick of between 5 and 5.6 within one
		// 0.02 s step.
		Assert.InRange(ai.motorSpeed - speed, 5, 5.6f);
		// At speed 5 or more the release leaves the clutch in.
		Run("wait 1", "key c", "wait 0.02");
		Assert.True(ai.motorSpeed >= 5);
		Assert.True(ai.clutch);
	}

	[Fact]
	public void AdBoardsShowTheirTextureRows()
	{
		Race();
		// The boards use different texture offsets: reclame1 is shifted up by a third and reclame3
		// down by a third. reclame2 sets no material values.
		Assert.Equal("(0, 0.333)", Get<Renderer>("reclame1").material.values["_MainTex"].ToString());
		Assert.Empty(Get<Renderer>("reclame2").material.values);
		Assert.Equal("(0, -0.333)", Get<Renderer>("reclame3").material.values["_MainTex"].ToString());
	}

	[Fact]
	public void WaypointGizmosDrawAUnitCubeAtTheContainerAndEachWaypoint()
	{
		Race();
		GameObject track = Find("Waypoints");
		track.SendMessage("OnDrawGizmos");
		// There are 13 cubes: one at the container, then one for each of the 12 waypoints. Index
		// 12 is Waypoint12.
		Assert.Equal(13, Gizmos.drawn.Count);
		Assert.Equal(track.transform.position, Gizmos.drawn[0].center);
		Assert.Equal(Find("Waypoint12").transform.position, Gizmos.drawn[12].center);
		Assert.All(Gizmos.drawn, cube => Assert.Equal(Vector3.one, cube.size));
	}
}
