using UnityEngine;
using Xunit;

/// <summary>
/// The classic car's scripts have no scene in the example: each test adds to the level the few
/// objects their scene would hold.
/// </summary>
public class ClassicCarTests : GameTest
{
    /// <summary>
    /// Looked up by name on every use, so each read sees the car of the currently loaded level.
    /// </summary>
    static Car Classic { get { return Get<Car>("ClassicCar"); } }

    static Car BuildClassicCar()
    {
        // A yaw of 90 turns the car's forward from world +z to +x, which is why the driving checks
        // read velocity.x.
        GameObject go = Scenes.Obj("ClassicCar", null, true, new Vector3(0, 0.5f, 10));
        go.transform.eulerAngles = new Vector3(0, 90, 0);
        go.AddComponent<Rigidbody>().mass = 500;
        Car car = go.AddComponent<Car>();
        car.brakeForce = 5;
        car.fire = go.AddComponent<ParticleSystem>();
        car.centerOfMass = Scenes.Obj("CenterOfMass", go, true, new Vector3(0, 0.3f, 10)).transform;
        for (int i = 0; i < 4; i++)
        {
            car.wheelColliders[i] = Scenes.Add<WheelCollider>("ClassicWheel" + i, go, true, new Vector3(i < 2 ? 1.2f : -1.2f, 0.2f, i % 2 == 0 ? 10.8f : 9.2f));
            // The tire meshes get no parent; the check after the first drive shows them kept
            // within 0.5 of their wheel colliders.
            car.tireMeshes[i] = Scenes.Obj("Tire" + i).transform;
        }
        // Only these pickups are made here; any other name a test touches has to exist in the
        // loaded level.
        foreach (string pickup in new[] { "Nitrous", "Magnet", "CheckPoint1" })
            Scenes.Add<Collider>(pickup);
        return car;
    }

    static void Ground(bool on)
    {
        foreach (WheelCollider wheel in Classic.wheelColliders)
            wheel.isGrounded = on;
    }

    static void Touch(string name)
    {
        Classic.SendMessage("OnTriggerEnter", Get<Collider>(name));
    }

    [Fact]
    public void TheAxesDriveTheWheelsAndPickupsCountUntilTheFinish()
    {
        LoadLevelWith(() => BuildClassicCar());
        Play("wait 2");
        Assert.Equal(PlayerStates.Idle, Classic.currentState);
        // Every wheel reports grounded before the throttle, so the drive checks see full torque.
        Ground(true);
        Play("event OnGameStart", "axis Vertical 1", "wait 1");
        Rigidbody body = Classic.rigidBody;
        Assert.All(Classic.wheelColliders, w => Assert.Equal(1000, w.motorTorque));
        Assert.True((Classic.wheelColliders[2].transform.position - Classic.tireMeshes[2].position).magnitude < 0.5f);
        Assert.True(body.velocity.x > 5);
        Assert.True(Looping("CarRun") && !Looping("CarIdle"));
        Play("axis Vertical -1", "wait 0.02");
        Assert.Equal(5, body.drag);
        Play("axis Vertical 0", "wait 0.02");
        Assert.Equal(0, body.drag);
        Assert.True(Looping("CarIdle") && !Looping("CarRun"));
        // The flag is static and outlives this test, so it is cleared again after one frame.
        AceEvents.CarOnMetal = true;
        Play("axis Vertical 1", "wait 0.02");
        AceEvents.CarOnMetal = false;
        Assert.True(Looping("CarRunOnMetal"));
        Play("key S", "wait 0.02");
        Assert.Equal(20000, Classic.wheelColliders[0].brakeTorque);
        Play("release S", "wait 0.02");
        Assert.Equal(0, Classic.wheelColliders[0].brakeTorque);

        // The count is static and carries over from other tests, so only the rise by one is
        // checked.
        int checkPoints = Car.checkPointCount;
        Touch("Magnet");
        Touch("Coin1");
        Touch("CheckPoint1");
        // The checkpoint adds no one-shot: only the magnet clip and then the coin sound are heard.
        Assert.Equal(new[] { Sounds.GetMagnetClip, "CoinPickup" }, AudioSource.oneShots);
        Assert.False(Shown("Magnet") || Shown("Coin1"));
        Assert.Equal(1, Car.TempCoinCounter);
        Assert.Equal(checkPoints + 1, Car.checkPointCount);
        Assert.False(Get<Collider>("CheckPoint1").enabled);

        Touch("Nitrous");
        Assert.True(AceEvents.hasNitrous);
        Assert.True(Looping(Sounds.LoopBooster));
        Play("axis Vertical 0", "key Space", "wait 1");
        // 1000 at pickup less 100 a second for 1 s gives 900; the fill below is the same ratio,
        // 900 / 1000 = 0.9.
        Assert.Equal(900, Classic.NitrousAmount, 0);
        Assert.All(Classic.wheelColliders, w => Assert.Equal(3000, w.motorTorque));
        Assert.True(Classic.fire.isPlaying);
        Assert.Equal(0.9f, Get<UnityEngine.UI.Image>("NitrousFill").fillAmount, 2);
        Assert.True(Obj("NitrousButton").activeSelf);

        // The finish is touched twice, and the single "Claps" checked below shows the second touch
        // is ignored.
        Touch("Finish");
        Play("wait 0.1");
        Touch("Finish");
        Play("wait 0.1");
        Assert.True(Shown("GameEndMenu"));
        Assert.Single(AudioSource.oneShots, "Claps");
        Assert.Equal(PlayerStates.None, Classic.currentState);
    }

    [Fact]
    public void ACrashPlaysFireShowsOnlyTheFailMenuAndSoftensTheGrip()
    {
        // The roof gets its own collision handler on the car, so the crash can be set off by
        // messaging the roof alone.
        LoadLevelWith(() => Scenes.Add<CollisionHandler>("ClassicRoof", BuildClassicCar().gameObject).explosionPrefab = Engine.Prefab("ClassicExplosion"));
        Play("wait 0.1", "event OnGameStart", "wait 0.1");
        Obj("ClassicRoof").SendMessage("OnCollisionEnter", new Collision());
        Play("wait 0.02");
        Assert.True(Looping("FireLoop"));
        Assert.All(Classic.wheelColliders, w => Assert.Equal(0.5f, w.forwardFriction.stiffness));
        Assert.Equal(PlayerStates.None, Classic.currentState);
        // The fail menu waits: it is only checked after another 0.5 s.
        Play("wait 0.5");
        Assert.True(Shown("GameFailMenu"));
        Assert.False(Shown("GameEndMenu"));
        Assert.DoesNotContain("Claps", AudioSource.oneShots);
    }

    [Fact]
    public void NitrousDrainsAHundredASecondOnlyWhileSpaceIsHeldAndStopsWhenEmpty()
    {
        LoadLevelWith(() => BuildClassicCar());
        Play("wait 0.1", "event OnGameStart");
        Touch("Nitrous");
        // Space held for 2 s drains 200, giving 800; the second after release drains nothing.
        Play("key Space", "wait 2", "release Space", "wait 1");
        Assert.Equal(800, Classic.NitrousAmount, 0);
        Assert.Equal(5, Classic.transform.position.x, 1);
        Assert.False(Classic.fire.isPlaying);
        // The remaining 800 needs 8 s at 100 a second; the extra 0.1 s makes sure it has run out.
        Play("key Space", "wait 8.1");
        Assert.True(Classic.NitrousAmount <= 0);
        Assert.False(Classic.fire.isPlaying);
        Assert.Equal(0, Classic.wheelColliders[0].motorTorque);
        // The flag is static, so it is cleared for the tests that follow.
        AceEvents.hasNitrous = false;
    }

    [Fact]
    public void RaysTellTheCarIsAirborneAndTheAxisTurnsItAboutItsEnds()
    {
        LoadLevelWith(() =>
        {
            Car car = BuildClassicCar();
            CarRayControl rays = car.gameObject.AddComponent<CarRayControl>();
            rays.FrontRaytranfrom = Scenes.Obj("FrontRay", car.gameObject, true, new Vector3(1.2f, 0.3f, 10)).transform;
            rays.BackRayTransfrom = Scenes.Obj("BackRay", car.gameObject, true, new Vector3(-1.2f, 0.3f, 10)).transform;
            rays.BackRayTransfrom.rotation = Quaternion.Euler(0, 90, 180);
            rays.Playeranimator = car.gameObject.AddComponent<Animator>();
        });
        CarRayControl control = Get<CarRayControl>("ClassicCar");
        Play("axis Horizontal 1", "wait 0.1");
        Assert.False(control.FrontInAir || control.BackInAir);
        Assert.Equal(new Vector3(0, 90, 0), Classic.transform.eulerAngles);
        // Lifting the car 5 up is what puts both rays in the air.
        Classic.transform.position += new Vector3(0, 5, 0);
        Vector3 front = control.FrontRaytranfrom.position;
        Play("wait 0.1");
        Assert.True(control.FrontInAir && control.BackInAir);
        Assert.True(control.Playeranimator.GetBool("doorState"));
        Assert.NotEqual(new Vector3(0, 90, 0), Classic.transform.eulerAngles);
        // Turning with +1 in the air keeps the front ray's point fixed; -1 below keeps the back
        // one fixed.
        Assert.Equal(front, control.FrontRaytranfrom.position);
        Vector3 back = control.BackRayTransfrom.position;
        Play("axis Horizontal -1", "wait 0.1");
        Assert.Equal(back, control.BackRayTransfrom.position);
        Classic.transform.position = new Vector3(0, 0.5f, 10);
        Classic.transform.eulerAngles = new Vector3(0, 90, 0);
        // The door flag stays set for a while after landing: still set after 4.9 s, cleared by 5.1
        // s.
        Play("axis Horizontal 0", "wait 4.9");
        Assert.True(control.Playeranimator.GetBool("doorState"));
        Play("wait 0.2");
        Assert.False(control.Playeranimator.GetBool("doorState"));
    }

    [Fact]
    public void StartingTheChaseCameraStartsTheGameAndItKeepsBehindItsTarget()
    {
        LoadLevelWith(() =>
        {
            Car car = BuildClassicCar();
            GameObject cam = Scenes.Obj("ChaseCamera");
            cam.AddComponent<Animator>();
            carCamera chase = cam.AddComponent<carCamera>();
            chase.target = car.transform;
            Scenes.Set(chase, "rotationDamping", 2f);
            Scenes.Set(chase, "heightDamping", 2f);
        });
        // No OnGameStart event is sent here; one frame with the chase camera alone has to make the
        // car Alive.
        Play("wait 0.02");
        Assert.Equal(PlayerStates.Alive, Classic.currentState);
        Assert.False(Get<Animator>("ChaseCamera").enabled);
        Play("wait 5");
        Transform cam = Obj("ChaseCamera").transform, target = Classic.transform;
        Assert.Equal(45, cam.eulerAngles.y, 1);
        // The expected pose is 10 behind the target along a yaw of 45 and 5 above it.
        Vector3 behind = target.position - Quaternion.Euler(0, 45, 0) * Vector3.forward * 10;
        Assert.Equal(behind.x, cam.position.x, 1);
        Assert.Equal(behind.z, cam.position.z, 1);
        Assert.Equal(target.position.y + 5, cam.position.y, 1);
        Assert.Equal((target.position - cam.position).normalized, cam.forward);
        target.eulerAngles = new Vector3(0, 350, 0);
        Play("wait 5");
        Assert.Equal(350, cam.eulerAngles.y, 1);
    }

    [Fact]
    public void SkidmarksHideInTheAirAndALongFlightPutsTheCarBackAtTheStart()
    {
        LoadLevelWith(() =>
        {
            Car car = BuildClassicCar();
            IsWheelsOnGround check = Scenes.Add<IsWheelsOnGround>("WheelsCheck", car.gameObject);
            check.colliders = car.wheelColliders;
            check.Skidmarks = Scenes.Obj("Skidmarks");
            Scenes.Obj("StartPoint", null, true, new Vector3(-5, 1, 0)).tag = "StartPoint";
        });
        Ground(true);
        Play("wait 0.1");
        Assert.True(Shown("Skidmarks"));
        Classic.wheelColliders[3].isGrounded = false;
        Classic.transform.position = new Vector3(30, 0.5f, 10);
        // With one wheel off the ground for 6.6 s the car has not yet been moved; another 0.1 s
        // sends it to the start point.
        Play("wait 6.6");
        Assert.False(Shown("Skidmarks"));
        Assert.Equal(new Vector3(30, 0.5f, 10), Classic.transform.position);
        Play("wait 0.1");
        Assert.Equal(new Vector3(-5, 1, 0), Classic.transform.position);
        Assert.Equal(Vector3.zero, Classic.transform.eulerAngles);
    }

    [Fact]
    public void ADetachedSkidMarkFadesAndGoesAndWheelMeshesFollowTheirWheels()
    {
        LoadLevelWith(() =>
        {
            SkidTrail trail = Scenes.Add<SkidTrail>("SkidMark", Scenes.Obj("SkidHolder"));
            trail.gameObject.AddComponent<Renderer>();
            Scenes.Set(trail, "persistTime", 1f);
            Scenes.Set(trail, "fadeDuration", 1f);
            WheelScript wheels = Scenes.Add<WheelScript>("WheelMeshes");
            wheels.MainWheels = new Transform[4];
            for (int i = 0; i < 4; i++)
                wheels.MainWheels[i] = Scenes.Obj("MainWheel" + i).transform;
            wheels.WheelsFront = new[] { Scenes.Obj("Front0").transform, Scenes.Obj("Front1").transform };
            wheels.WheelsRear = new[] { Scenes.Obj("Rear0").transform, Scenes.Obj("Rear1").transform };
        });
        // Yaws of 5, 15, 25, 35; Front0 should copy MainWheel0 (5) and Rear1 MainWheel3 (35).
        for (int i = 0; i < 4; i++)
            Obj("MainWheel" + i).transform.eulerAngles = new Vector3(10 * i + 5, 0, 0);
        Play("wait 3");
        Material mark = Get<Renderer>("SkidMark").material;
        // Still fully opaque after 3 s while parented, so the fade only starts once the mark is
        // detached.
        Assert.Equal(1, mark.color.a);
        Assert.Equal(new Vector3(5, 0, 0), Obj("Front0").transform.eulerAngles);
        Assert.Equal(new Vector3(35, 0, 0), Obj("Rear1").transform.eulerAngles);
        // Detaching starts the 1 s persist and then the 1 s fade: mid-fade at 1.5 s, gone by 2.5
        // s.
        Obj("SkidMark").transform.parent = null;
        Play("wait 1.5");
        Assert.InRange(mark.color.a, 0.1f, 0.9f);
        Play("wait 1");
        Assert.Null(Obj("SkidMark"));
    }
}
