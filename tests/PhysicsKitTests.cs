/*
 * Checks the small physics and control scripts on bare GameObjects built in code: planetary
 * gravity and its GUI, planet destruction, buoyancy, projectile aiming, projectile clean-up, a
 * jumping object, rope control, and a few camera and transition scripts. Host.Reset clears the
 * world first, and Host.Frame or Host.Run advance time so the components' start and update steps
 * run. Forces applied to a Rigidbody are read back from its forces list in call order.
 */
using UnityEngine;
using Xunit;

public class PhysicsKitTests
{
	/// <summary>
	/// Each body gets a sphere collider and a rigidbody so it can collide and take forces. Layer 0
	/// keeps it off the gravity mask unless another layer is passed.
	/// </summary>
	static GameObject Body(string name, Vector3 at, int layer = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.position = at;
		g.layer = layer;
		g.AddComponent<SphereCollider>();
		g.AddComponent<Rigidbody>();
		return g;
	}

	static PlanetaryGravity Planet()
	{
		PlanetaryGravity gravity = new GameObject("Blackhole").AddComponent<PlanetaryGravity>();
		gravity.Mass = 10;
		gravity.RangeOfGravity = 10;
		// Only bodies on layer 8 are pulled. Mass 10 and range 10 keep the expected forces easy to
		// check.
		gravity.layerMask = 1 << 8;
		return gravity;
	}

	[Fact]
	public void PlanetaryGravity_PullsBodiesOnTheMaskInRangeWithOneOverDistanceAndAntiGravityPushes()
	{
		Host.Reset();
		PlanetaryGravity gravity = Planet();
		gravity.gameObject.layer = 8;
		gravity.gameObject.AddComponent<SphereCollider>();
		gravity.gameObject.AddComponent<Rigidbody>();
		// The force size is mass over distance, so the body at 2 gets 10 / 2 = 5 and the one at 4
		// gets 10 / 4 = 2.5, both pointing toward the planet at the origin.
		Rigidbody near = Body("near", new Vector3(2, 0, 0), 8).rigidbody, far = Body("far", new Vector3(4, 0, 0), 8).rigidbody;
		Rigidbody outside = Body("outside", new Vector3(30, 0, 0), 8).rigidbody, other = Body("other", new Vector3(1, 0, 0)).rigidbody;
		Host.Frame();
		Assert.Equal(new Vector3(-5, 0, 0), near.forces[0]);
		Assert.Equal(new Vector3(-2.5f, 0, 0), far.forces[0]);
		// The body out of range at 30, the body off the mask on layer 0, and the planet's own
		// rigidbody all get no force.
		Assert.Empty(outside.forces);
		Assert.Empty(other.forces);
		Assert.Empty(gravity.rigidbody.forces);
		// Anti-gravity flips the sign, so the near body's second force is +5 on x.
		gravity.gravityType = PlanetaryGravity.GravityType.AntiGravity;
		Host.Frame();
		Assert.Equal(new Vector3(5, 0, 0), near.forces[1]);
	}

	[Fact]
	public void GravityGui_ResetReloadsTogglesTheTypeSetsMassAndRangeEscapeLoadsLevel0()
	{
		Host.Reset();
		Levels.Register();
		Host.RegisterLevel(7, "GravityDemo", () => new GameObject("gui").AddComponent<GravityGUI>().BlackHoleGravity = Planet());
		Application.LoadLevel(7);
		Host.Frame();
		// The taps and drags hit GUI controls by screen position, so moving a control breaks these
		// coordinates. The tap at (200, 1260) switches to anti-gravity, the drag ends with mass
		// 500 and range 250, and the tap at (50, 1260) brings back plain gravity, checked on a
		// freshly found GUI.
		Host.Tap(200, 1260);
		GravityGUI gui = GameObject.Find("gui").GetComponent<GravityGUI>();
		Assert.Equal(PlanetaryGravity.GravityType.AntiGravity, gui.BlackHoleGravity.gravityType);
		Host.Press(160, 1230);
		Host.Frame();
		Host.Move(135, 1200);
		Host.Frame();
		Host.Release();
		Host.Frame();
		Assert.Equal(500, gui.BlackHoleGravity.Mass, 2);
		Assert.Equal(250, gui.BlackHoleGravity.RangeOfGravity, 2);
		Host.Tap(50, 1260);
		Assert.Equal(PlanetaryGravity.GravityType.Gravity, GameObject.Find("gui").GetComponent<GravityGUI>().BlackHoleGravity.gravityType);
		// Escape loads level 0.
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void PlanetDestruction_GoneOnTouchingTheBlackhole()
	{
		Host.Reset();
		GameObject planet = Body("planet", Vector3.zero);
		planet.AddComponent<PlanetDestruction>();
		GameObject rock = Body("rock", new Vector3(0.5f, 0, 0));
		Host.Frame();
		// The rock touching the planet leaves it active. Only a body named Blackhole deactivates
		// it.
		Assert.True(planet.activeSelf);
		Body("Blackhole", new Vector3(-0.5f, 0, 0));
		Host.Frame();
		Assert.False(planet.activeSelf);
	}

	static Mesh Cube()
	{
		Mesh m = new Mesh();
		m.vertices = new Vector3[] { new Vector3(-.5f, -.5f, -.5f), new Vector3(.5f, -.5f, -.5f), new Vector3(.5f, .5f, -.5f), new Vector3(-.5f, .5f, -.5f),
			new Vector3(-.5f, -.5f, .5f), new Vector3(.5f, -.5f, .5f), new Vector3(.5f, .5f, .5f), new Vector3(-.5f, .5f, .5f) };
		m.triangles = new int[] { 0, 2, 1, 0, 3, 2, 4, 5, 6, 4, 6, 7, 0, 1, 5, 0, 5, 4, 2, 3, 7, 2, 7, 6, 1, 2, 6, 1, 6, 5, 0, 4, 7, 0, 7, 3 };
		return m;
	}

	[Fact]
	public void Buoyancy_OffUntilVisibleDragInFluidLiftBelowItsLevelRestoredOnLeaving()
	{
		Host.Reset();
		GameObject fluid = new GameObject("water");
		fluid.tag = "Fluid";
		fluid.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		fluid.AddComponent<BuoyancyFluid>();
		GameObject box = new GameObject("box");
		box.transform.position = new Vector3(0, 20, 0);
		box.transform.localScale = new Vector3(2, 1, 1);
		box.AddComponent<MeshFilter>().sharedMesh = Cube();
		box.AddComponent<Renderer>();
		box.AddComponent<BoxCollider>();
		box.AddComponent<Rigidbody>();
		BuoyancyObject buoyant = box.AddComponent<BuoyancyObject>();
		// The copy has DeactiveUponInvisibiltiy turned off, so it stays physical. The original,
		// with no camera yet, is made kinematic with its collider disabled.
		GameObject kept = (GameObject)Object.Instantiate(box);
		kept.GetComponent<BuoyancyObject>().DeactiveUponInvisibiltiy = false;
		Host.Frame();
		Assert.False(kept.rigidbody.isKinematic);
		Assert.True(kept.collider.enabled);
		// The fluid's collider is turned into a trigger.
		Assert.True(fluid.collider.isTrigger);
		// The volume comes from the unit cube mesh scaled by (2, 1, 1): 1 * 2 * 1 * 1 = 2.
		Assert.Equal(2, buoyant.VolumeOfObject, 4);
		Assert.True(box.rigidbody.isKinematic);
		Assert.False(box.collider.enabled);
		GameObject eye = new GameObject("eye");
		eye.tag = "MainCamera";
		eye.AddComponent<Camera>();
		// Once a main camera exists, the box counts as visible and becomes physical again.
		Host.Frame();
		Assert.False(box.rigidbody.isKinematic);
		box.rigidbody.velocity = Vector3.zero;
		box.transform.position = new Vector3(0, 4.8f, 0);
		Host.Frame();
		// At y 4.8 the box is inside the fluid, which sets its drag and angular drag, but no lift
		// is applied yet at that height.
		Assert.Equal(0.2f, box.rigidbody.drag, 4);
		Assert.Equal(0.1f, box.rigidbody.angularDrag, 4);
		Assert.Empty(box.rigidbody.forces);
		box.transform.position = new Vector3(0, 3, 0);
		Host.Frame();
		// Lower down, at y 3, a single upward force is applied, with the expected value written in
		// terms of the volume 2 and 9.81.
		Assert.Equal(new Vector3(0, 2 * 9.81f * 2 / 3, 0), box.rigidbody.forces[0]);
		box.transform.position = new Vector3(0, 30, 0);
		Host.Frame();
		// Leaving the fluid restores drag 0 and angular drag 0.05.
		Assert.Equal(0, box.rigidbody.drag);
		Assert.Equal(0.05f, box.rigidbody.angularDrag);
	}

	[Fact]
	public void Projectile_AimGivesAngleHeadingFlightTimeAndPeak_FalseOutOfReach()
	{
		Vector3 eulers;
		// For the low arc, range 10 at speed 20 gives asin(10 * 9.81 / 400) = asin(0.24525), about
		// 14.2 degrees, halved to about 7.1, and returned as a negative x angle. Heading toward +x
		// gives yaw 90.
		Assert.True(Projectile.GetProjectileRotation(Vector3.zero, new Vector3(10, 0, 0), 20, false, out eulers));
		float low = 0.5f * Mathf.Asin(10 * 9.81f / 400) * Mathf.Rad2Deg;
		Assert.Equal(-low, eulers.x, 3);
		Assert.Equal(90, eulers.y, 3);
		// The high arc uses 90 minus the low angle, here for distance sqrt(200). Heading (-10, 0,
		// 10) gives yaw 315, written as 270 - (-45).
		Assert.True(Projectile.GetProjectileRotation(Vector3.zero, new Vector3(-10, 0, 10), 20, true, out eulers));
		Assert.Equal(-(90 - 0.5f * Mathf.Asin(Mathf.Sqrt(200) * 9.81f / 400) * Mathf.Rad2Deg), eulers.x, 3);
		Assert.Equal(270 - (-45), eulers.y, 3);
		Assert.True(Projectile.GetProjectileRotation(Vector3.zero, new Vector3(0, 0, 10), 20, false, out eulers));
		Assert.Equal(0, eulers.y, 3);
		ProjectileInfo info;
		// Heading toward -z gives yaw 180. Flight time is 2 * vertical speed / g, and peak height
		// is vertical speed squared over 2g.
		Assert.True(Projectile.GetProjectileRotationWithInfo(Vector3.zero, new Vector3(0, 0, -10), 20, false, out info));
		Assert.Equal(180, info.EulerAngles.y, 3);
		float up = 20 * Mathf.Sin(low * Mathf.Deg2Rad);
		Assert.Equal(2 * up / 9.81f, info.FlightTime, 3);
		Assert.Equal(up * up / (2 * 9.81f), info.MaximumHeightReached, 3);
		// At range 100, 100 * 9.81 / 400 is above 1, so asin has no answer. The call returns false
		// with zero angles, and the info variant returns false too.
		Assert.False(Projectile.GetProjectileRotation(Vector3.zero, new Vector3(100, 0, 0), 20, false, out eulers));
		Assert.Equal(Vector3.zero, eulers);
		Assert.False(Projectile.GetProjectileRotationWithInfo(Vector3.zero, new Vector3(100, 0, 0), 20, false, out info));
	}

	[Fact]
	public void ProjectileHit_FrozenOnCollisionAndDestroyedFiveSecondsLater()
	{
		Host.Reset();
		GameObject shot = Body("shot", Vector3.zero);
		shot.AddComponent<DestroyProjectile>();
		Body("wall", new Vector3(0.5f, 0, 0));
		Host.Frame();
		// Hitting the wall freezes the shot in place, makes it kinematic and turns off its
		// collider.
		Assert.Equal(RigidbodyConstraints.FreezeAll, shot.rigidbody.constraints);
		Assert.True(shot.rigidbody.isKinematic);
		Assert.False(shot.collider.enabled);
		Host.Run(4.9f);
		// Unity's bool conversion of an Object is false once the object is destroyed, so these two
		// checks place destruction between 4.9 and 5.1 seconds.
		Assert.True(shot);
		Host.Run(0.2f);
		Assert.False(shot);
	}

	[Fact]
	public void JumpingFish_PushedUpAndSidewaysEveryDelayFromItsStart()
	{
		Host.Reset();
		GameObject fish = new GameObject("fish");
		fish.transform.position = new Vector3(1, 2, 3);
		fish.AddComponent<Rigidbody>();
		jumpingObject jump = fish.AddComponent<jumpingObject>();
		jump.ToLeft = true;
		Host.Frame();
		// With ToLeft set, the first push is -1000 on x and 2400 up.
		Assert.Equal(new Vector3(-1000, 2400, 0), fish.rigidbody.forces[0]);
		fish.rigidbody.velocity = new Vector3(0, 5, 0);
		// By 4.05 seconds the next push has happened, and before it the object was put back at its
		// start with its velocity cleared.
		Host.Run(4.05f);
		Assert.Equal(2, fish.rigidbody.forces.Count);
		Assert.Equal(new Vector3(1, 2, 3), fish.transform.position);
		Assert.Equal(Vector3.zero, fish.rigidbody.velocity);
	}

	[Fact]
	public void RopeControl_TiltArrowsModeButtonsAndDownDropsTheHinge()
	{
		Host.Reset();
		GameObject rope = new GameObject("rope");
		rope.AddComponent<Rigidbody>();
		rope.AddComponent<HingeJoint>();
		rope.AddComponent<playerControl>();
		Host.Tilt(0.5f);
		Host.Frame();
		// A tilt of 0.5 gives a push of 60 on x, and the left arrow gives -60.
		Assert.Equal(new Vector3(60, 0, 0), rope.rigidbody.forces[0]);
		Host.Key(KeyCode.LeftArrow);
		Host.Frame();
		Assert.Equal(new Vector3(-60, 0, 0), rope.rigidbody.forces[2]);
		// The tap at (50, 1255) turns a mode off, so a frame adds no force. Pressing at (670, 75)
		// then pushes +60. The tap at (150, 1255) plus the down arrow removes the hinge joint
		// while the pushes go on.
		Host.Tap(50, 1255);
		int count = rope.rigidbody.forces.Count;
		Host.Frame();
		Assert.Equal(count, rope.rigidbody.forces.Count);
		Host.Press(670, 75);
		Host.Frame();
		Assert.Equal(new Vector3(60, 0, 0), rope.rigidbody.forces[count]);
		Host.Release();
		Host.Tap(150, 1255);
		Host.Key(KeyCode.DownArrow);
		Host.Frame();
		Assert.Null(rope.hingeJoint);
		Assert.Equal(new Vector3(60, 0, 0), rope.rigidbody.forces[rope.rigidbody.forces.Count - 1]);
	}

	[Fact]
	public void SmallScripts_SpinnerSlideCameraAndTransition()
	{
		Host.Reset();
		Host.RegisterLevel(8, "SM3DLevel-1Change", () => { });
		GameObject hero = new GameObject("hero");
		spinner spin = new GameObject("spinner").AddComponent<spinner>();
		spin.myHero = hero;
		Host.Key(KeyCode.LeftArrow);
		Host.Frame();
		// The left arrow moves the hero to local x 16 and turns the spinner 1 degree about y. The
		// right arrow moves the hero to 25.
		Assert.Equal(new Vector3(16, 0, 0), hero.transform.localPosition);
		Assert.Equal(Quaternion.Euler(0, 1, 0).y, spin.transform.rotation.y, 4);
		Host.Key(KeyCode.RightArrow);
		Host.Frame();
		Assert.Equal(new Vector3(25, 0, 0), hero.transform.localPosition);

		objectsSlide slide = new GameObject("slide").AddComponent<objectsSlide>();
		slide.targetObj = new GameObject("target");
		Host.Press(400, 600);
		Host.Frame();
		// Dragging left by 200 pixels moves the target to about -0.4 within 0.2 seconds. Placed at
		// -4.3, it is pulled back to -4.199, the limit on that side.
		Host.Move(200, 600);
		Host.Run(0.2f);
		Assert.InRange(slide.targetObj.transform.position.x, -0.5f, -0.3f);
		slide.targetObj.transform.position = new Vector3(-4.3f, 0, 0);
		Host.Frame();
		Assert.Equal(-4.199f, slide.targetObj.transform.position.x, 4);
		Host.Release();

		PlayerCamera follow = new GameObject("camera").AddComponent<PlayerCamera>();
		follow.target = new GameObject("ball").transform;
		follow.target.position = new Vector3(10, 0, 0);
		// After 2 seconds the camera faces the ball at +x.
		Host.Run(2);
		Assert.True(Vector3.Dot(follow.transform.forward, Vector3.right) > 0.99f);

		new GameObject("transition").AddComponent<screenTransition>();
		// The transition loads its next level between 0.9 and 1.1 seconds.
		Host.Run(0.9f);
		Assert.NotEqual("SM3DLevel-1Change", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("SM3DLevel-1Change", Application.loadedLevelName);
	}
}
