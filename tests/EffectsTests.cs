/*
 * Checks the camera effects and the network scripts on a race or menu scene. Each test starts its
 * own scene: Race goes from the main menu to the track's first frame. The tests read the effect
 * materials' stored values, non-public fields and printed console lines, and turn scripts on and
 * off through Behaviour.enabled.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EffectsTests : Play
{
	[Fact]
	public void MotionBlurGetsThePreviousFramesViewAndTheInverseOfTheNewOne()
	{
		Race();
		CameraMBlurScript blur = Get<CameraMBlurScript>("MainCamera");
		Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
		Run("wait 0.5");
		Material material = (Material)Private(blur, "m_CompositeMaterial");
		Matrix4x4 view = (Matrix4x4)material.values["_Myview"];
		Run("wait 0.02");
		// After one more frame, the old view should come back as "_Myviewprev". It should equal
		// the inverse of the view read one frame earlier.
		Matrix4x4 previous = (Matrix4x4)material.values["_Myviewprev"], inverse = view.inverse;
		Assert.NotEqual(view, (Matrix4x4)material.values["_Myview"]);
		// Element by element to three places, since a float matrix inverse is not exact.
		for (int i = 0; i < 16; i++) Assert.Equal(inverse[i / 4, i % 4], previous[i / 4, i % 4], 3);
		(string, float)[] settings = { ("_Strength", 250), ("_texWidth", 700), ("_texHeight", 350), ("_smoothTime", 0.02f), ("_Bonus", 2), ("_RotBonus", 2), ("_Clamp", 0.3f) };
		foreach ((string name, float value) in settings) Assert.Equal(value, (float)material.values[name], 4);
		blur.enabled = false;
		// Disabling the effect destroys its material, and a destroyed Object tests false.
		Assert.False(material);
	}

	[Fact]
	public void ZoomBlurTurnsItselfOffWithAMissingOrUnsupportedShader()
	{
		Race();
		// One pass with no shader and one with a shader that is not supported. Each pass gets a
		// new camera object with the blur.
		foreach (Shader shader in new[] { null, new Shader { isSupported = false } })
		{
			GameObject camera = new GameObject("Effect");
			camera.AddComponent<Camera>();
			CameraZoomBlurScript blur = camera.AddComponent<CameraZoomBlurScript>();
			blur.ApplyShader = shader;
			Run("wait 0.02");
			Assert.False(blur.enabled);
			Assert.Null(Private(blur, "_ApplyMaterial"));
		}
	}

	[Fact]
	public void ZoomBlurDampsTheCameraVelocityInItsOwnAxesAndOnEnableAddsDepth()
	{
		Race();
		Camera camera = Camera.main;
		CameraZoomBlurScript blur = camera.GetComponent<CameraZoomBlurScript>();
		// Waits for the race to start, then holds the throttle axis for four seconds so the camera
		// moves fast.
		Run("wait 3.2", "axis Gass 1", "wait 4");
		Material material = (Material)Private(blur, "_ApplyMaterial");
		Vector4 blurred = (Vector4)material.values["_Velocity"];
		Vector3 velocity = camera.transform.InverseTransformDirection(camera.velocity);
		// Damped toward the velocity less the value itself, so it settles at half the velocity.
		for (int i = 0; i < 3; i++) Assert.Equal(velocity[i] / 2, blurred[i], 1);
		// Guards the halving check against passing trivially at near-zero speed.
		Assert.True(velocity.z > 10);
		Assert.Equal(0.5f, material.values["_Strength"]);
		Assert.Equal(0f, material.values["_Static"]);
		Assert.Equal(15f, material.values["_distancefactor"]);
		// OnEnable runs only when enabled changes, so the script is turned off before it is turned
		// on again.
		camera.depthTextureMode = DepthTextureMode.None;
		blur.enabled = false;
		blur.enabled = true;
		Assert.Equal(DepthTextureMode.Depth, camera.depthTextureMode);
	}

	[Fact]
	public void OnNetworkInstantiateTurnsNetworkRigidbodyOnForRemoteCopiesOnly()
	{
		Game.Start("Mainmenu");
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		// Console output is captured so the printed group, player and role can be compared. The
		// finally block restores the console even if an assertion fails.
		Console.SetOut(printed);
		try
		{
			foreach (bool mine in new[] { true, false })
			{
				GameObject quad = new GameObject("Quad");
				NetworkView view = quad.AddComponent<NetworkView>();
				view.isMine = mine;
				view.group = 2;
				NetworkRigidbody body = quad.AddComponent<NetworkRigidbody>();
				quad.AddComponent<NetworkInit>();
				Network.isServer = mine;
				quad.SendMessage("OnNetworkInstantiate", new NetworkMessageInfo());
				// A copy that is not this player's gets "Remote" added to its name and keeps
				// NetworkRigidbody on.
				Assert.Equal(mine ? "Quad" : "QuadRemote", quad.name);
				Assert.Equal(!mine, body.enabled);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		// Player 0 is a default NetworkPlayer, whose index prints as 0.
		string line = Environment.NewLine, header = " this network group: 2" + line + " this network player: 0" + line;
		Assert.Equal(header + "is server" + line + header + "is client" + line, printed.ToString());
	}

	[Fact]
	public void OnNetworkLoadedLevelTheCameraTakesThePlayerAsItsTarget()
	{
		Race();
		SmoothFollow follow = Get<SmoothFollow>("MainCamera");
		Assert.False(follow.target);
		follow.gameObject.SendMessage("OnNetworkLoadedLevel");
		Assert.Same(Find("Player").transform, follow.target);
	}
}
