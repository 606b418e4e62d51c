/*
 * Drives the Desert1 and Port1 levels through text commands and checks how the game responds:
 * music picked by scene name, driving and in-air rotation, coins, flips, crashes, respawns, the
 * finish, HUD events, the tutorial count and the watch-video countdown. Each test loads a level
 * with load, moves time on with wait, and feeds input with commands such as axis, ground, touch,
 * hit, click and event. It then reads the state back through the base class helpers. Saved values
 * are cleared before each test, so Currency and the other saved counts start at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// The car is looked up by name on every use rather than cached, because a reload puts a new
    /// car object in the scene, as the reload test checks with NotSame.
    /// </summary>
    static GameObject Car { get { return Obj("Car"); } }
    static Rigidbody Body { get { return Car.GetComponent<Rigidbody>(); } }
    static CarUserControl User { get { return Car.GetComponent<CarUserControl>(); } }
    static bool Blurred { get { return Get<BlurOptimized>("Main Camera").enabled; } }

    [Fact]
    public void StartingALevelHidesTheResumeMenuAsksForABannerPlaysMusicAndFollowsTheCar()
    {
        Play("load Desert1", "wait 1");
        CarFollowCamera cam = Get<CarFollowCamera>("Main Camera");
        Assert.False(Shown("ResumeMenu"));
        Assert.Contains("banner asked", Log);
        Assert.True(Looping("BG_MUSIC"));
        // During the first second the camera still moves slowly; one second later the player is
        // Alive, input is on and the camera speed is above 30.
        Assert.True(cam.speed < 2);
        Play("wait 1");
        Assert.Equal(PlayerStates.Alive, User.currentState);
        Assert.True(User.enabled);
        Assert.True(cam.speed > 30);
        Assert.True(cam.transform.position.x < 40);
    }

    [Fact]
    public void MusicGoesByTheSceneNameInAnyCase()
    {
        // Port1 must pick its own track instead of the desert one, and the upper-case DESERT2 must
        // still get the desert music, so the name match ignores case.
        Play("load Port1", "wait 0.1");
        Assert.True(Looping("PortAreaMusic"));
        Assert.False(Looping("BG_MUSIC"));
        Play("load DESERT2", "wait 0.1");
        Assert.True(Looping("BG_MUSIC"));
    }

    [Fact]
    public void ThrottleDrivesBrakesAgainstTravelAndTiltsOnlyInTheAir()
    {
        // The car gets two seconds to become Alive before input arrives; ground on puts the wheels
        // down so that throttle becomes motor torque.
        Play("load Desert1", "wait 2", "ground on", "axis Vertical 1", "wait 1");
        WheelCollider wheel = Car.GetComponent<CarController>().m_WheelColliders[0];
        Assert.Equal(500, wheel.motorTorque);
        Assert.True(Body.velocity.x > 5);
        // Reversing while still moving forward gives negative torque and a body drag of 3, which
        // is the braking the test name refers to.
        Play("axis Vertical -1", "wait 0.02");
        Assert.Equal(-500, wheel.motorTorque);
        Assert.Equal(3, Body.drag);
        // On the ground, half a second of steering turns the heading to 90 degrees with no pitch.
        Play("axis Vertical 0", "axis Horizontal 1", "wait 0.5");
        Assert.Equal(90, Car.transform.eulerAngles.y, 2);
        Assert.Equal(0, Car.transform.eulerAngles.x, 2);
        // Once the car is off the ground, the same steering pitches it instead and reaches 75
        // degrees on x after half a second.
        Play("ground off", "wait 0.5");
        Assert.Equal(75, Car.transform.eulerAngles.x, 1);
        // Moving the car off the z = 0 plane checks that one 0.02 second step pulls it back onto
        // that plane.
        Car.transform.position = new Vector3(1, 2, 5);
        Play("wait 0.02");
        Assert.Equal(0, Car.transform.position.z, 3);
    }

    [Fact]
    public void ACoinIsTakenCountedAndAddedToTheCurrency()
    {
        // Two touches add two to the saved currency at once and play one pickup sound each; the
        // coins text only reads 2 after the wait, and by then the spawned effect has been removed.
        Play("load Desert1", "wait 2", "touch Coin1", "touch Coin2");
        Assert.False(Shown("Coin1"));
        Assert.NotNull(GameObject.Find("CoinEffect(Clone)"));
        Assert.Equal(new[] { "CoinPickup", "CoinPickup" }, AudioSource.oneShots);
        Assert.Equal(2, Currency);
        Play("wait 2.1");
        Assert.Equal("2", Get<Text>("CoinsText").text);
        Assert.Null(GameObject.Find("CoinEffect(Clone)"));
    }

    [Fact]
    public void ThreeHundredDegreesInTheAirIsAFlip()
    {
        // With the wheels in the air, 2.1 seconds of steering one way completes a flip: FlipText
        // shows and one coin is paid with a coin sound. Steering the other way for as long is a
        // backflip and pays a second coin.
        Play("load Desert1", "wait 2", "ground off", "axis Horizontal 1", "wait 2.1");
        Assert.True(Get<Animator>("FlipText").GetBool("Active"));
        Assert.False(Get<Animator>("BackFlipText").GetBool("Active"));
        Assert.Equal(1, Currency);
        Assert.Contains("coin", AudioSource.oneShots);
        Play("axis Horizontal -1", "wait 2.1");
        Assert.True(Get<Animator>("BackFlipText").GetBool("Active"));
        Assert.Equal(2, Currency);
    }

    [Fact]
    public void TurningBackMidwayCancelsTheFlip()
    {
        // Turning back after 1.5 seconds and then forward again must not add up to a flip, so
        // neither text shows and no coin is paid.
        Play("load Desert1", "wait 2", "ground off", "axis Horizontal 1", "wait 1.5", "axis Horizontal -1", "wait 0.5", "axis Horizontal 1", "wait 1");
        Assert.False(Get<Animator>("FlipText").GetBool("Active"));
        Assert.False(Get<Animator>("BackFlipText").GetBool("Active"));
        Assert.Equal(0, Currency);
    }

    [Fact]
    public void TheRoofHittingTheGroundCrashesTheCar()
    {
        // Driving for a second first gives the car speed, so the zero velocity checked below comes
        // from the crash.
        Play("load Desert1", "wait 2", "ground on", "axis Vertical 1", "wait 1", "axis Vertical 0", "wait 0.02", "hit", "wait 0.02");
        CarController controller = Car.GetComponent<CarController>();
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Equal(PlayerStates.None, User.currentState);
        Assert.Equal(Vector3.zero, Body.velocity);
        Assert.Equal(0, controller.m_FullTorqueOverAllWheels);
        Assert.False(controller.enabled);
        Assert.True(Looping("FireLoop"));
        Assert.False(Looping("BG_MUSIC"));
        // The fail menu is delayed: it is still hidden right after the hit, and half a second
        // later it is shown and the camera is blurred.
        Assert.False(Shown("GameFailMenu"));
        Play("wait 0.5");
        Assert.True(Shown("GameFailMenu"));
        Assert.True(Blurred);
    }

    [Fact]
    public void ACrashWithEffectsOffIsNotBlurredAndASecondHitAddsNoExplosion()
    {
        // The base constructor turns effects back on for every test, so switching them off here
        // affects only this test; with effects off, the crash leaves the camera unblurred.
        AceEvents.EffectsEnabled = false;
        Play("load Desert1", "wait 2", "hit", "hit", "wait 1");
        Assert.True(Shown("GameFailMenu"));
        Assert.False(Blurred);
        // Two hits in a row must still leave exactly one explosion in the scene.
        Assert.Single(Engine.objects, g => g.name == "Explosion(Clone)");
    }

    [Fact]
    public void AfterACrashTheCheckPointButtonRespawnsTheCarAtTheLastCheckpoint()
    {
        // Passing CHECKPOINT1 makes RespawnPoint1 the place the car returns to.
        Play("load Desert1", "wait 2", "touch CHECKPOINT1", "ground on", "axis Vertical 1", "wait 1");
        // The barrel is moved away before the crash, so the later check shows that respawning puts
        // it back at its own position.
        Obj("Barrel").transform.position = new Vector3(70, 3, 0);
        // After the respawn the car must be at rest and facing 90 degrees on y; the fail menu,
        // blur, fire loop and explosion must be gone, and the HUD and music must be back.
        Play("hit", "wait 1", "axis Vertical 0", "click Canvas CheckPointButton", "wait 0.02");
        Assert.Equal(Obj("RespawnPoint1").transform.position, Car.transform.position);
        Assert.Equal(new Vector3(0, 90, 0), Car.transform.eulerAngles);
        Assert.Equal(Vector3.zero, Body.velocity);
        Assert.Equal(PlayerStates.Alive, User.currentState);
        Assert.False(Shown("GameFailMenu"));
        Assert.False(Blurred);
        Assert.True(Shown("HudMenu"));
        Assert.True(Looping("BG_MUSIC"));
        Assert.False(Looping("FireLoop"));
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Assert.Equal(new Vector3(60, 0.5f, 0), Obj("Barrel").transform.position);
        // Driving again afterwards shows that the controls work after a respawn.
        Play("axis Vertical 1", "wait 0.5");
        Assert.True(Body.velocity.x > 1);
    }

    [Fact]
    public void WithNoCheckpointPassedTheCheckPointButtonReloadsTheLevel()
    {
        // With no checkpoint touched, the button reloads the whole level, so a new car replaces
        // the crashed one and the taken coin is back.
        Play("load Desert1", "wait 2", "touch Coin1", "hit", "wait 1");
        GameObject crashed = Car;
        Play("click Canvas CheckPointButton", "wait 0.02");
        Assert.NotSame(crashed, Car);
        Assert.True(Shown("Coin1"));
        Assert.False(Shown("GameFailMenu"));
    }

    [Fact]
    public void TheFinishEndsTheLevelAndSavesTheRun()
    {
        // The score and distance events supply the values the finish saves: one coin, score 7 and
        // distance 30.
        Play("load Desert1", "wait 2", "touch Coin1", "event AddScore 7", "event AddDistance 30", "touch Finish", "wait 0.1");
        Assert.Contains("Claps", AudioSource.oneShots);
        Assert.False(Shown("HudMenu"));
        Assert.True(Shown("GameEndMenu"));
        Assert.Contains("reward video asked", Log);
        Assert.Equal(1, PlayerPrefs.GetInt("CollectedCoins"));
        Assert.Equal(7, PlayerPrefs.GetInt("InGameScore"));
        Assert.Equal(30, PlayerPrefs.GetFloat("DistanceTravelled"));
        // TotalCoint is read under that exact key and holds the one coin collected in this run.
        Assert.Equal(1, PlayerPrefs.GetInt("TotalCoint"));
        // The win music is not yet looping 0.1 seconds after the finish, but it is three seconds
        // later.
        Assert.False(Looping("GameWin"));
        Play("wait 3");
        Assert.True(Looping("GameWin"));
    }

    [Fact]
    public void AFinishAfterACrashChangesNothing()
    {
        Play("load Desert1", "wait 2", "hit", "wait 1", "touch Finish", "wait 1");
        Assert.False(Shown("GameEndMenu"));
        Assert.DoesNotContain("Claps", AudioSource.oneShots);
        // The -1 default tells an unset key apart from a stored zero, so this checks that nothing
        // was saved.
        Assert.Equal(-1, PlayerPrefs.GetInt("TotalCoint", -1));
    }

    [Fact]
    public void HudEventsAnimateTextsAndShowPickupTimers()
    {
        // Score and distance are written as plain numbers, the distance with an m suffix, and the
        // nitrous amount goes straight into the fill.
        Play("load Desert1", "wait 0.1", "event AddScore 5", "event AddDistance 12", "event UpdateNitrous 0.25", "wait 1");
        Assert.Equal("5", Get<Text>("ScoreText").text);
        Assert.Equal("12m", Get<Text>("DistanceText").text);
        Assert.Equal(0.25f, Get<Image>("NitrousFill").fillAmount);
        // Each pickup runs for 10 seconds; four seconds in, 6 of 10 remain, so each fill reads
        // 0.6, and after 6.1 more seconds all three timers are gone.
        Play("event OnPlayerShieldPickup 10", "event OnPlayerMagnetPickup 10", "event OnPlayerTimerPickup 10", "wait 4");
        foreach (string pickup in new[] { "Shield", "Magnet", "Timer" })
        {
            // The timer pickup's object is named Timer rather than TimerTimer, which is why the
            // name is chosen this way.
            Assert.True(Obj(pickup == "Timer" ? "Timer" : pickup + "Timer").activeSelf);
            Assert.Equal(0.6f, Get<Image>(pickup + "Fill").fillAmount, 1);
        }
        Play("wait 6.1");
        Assert.False(Obj("ShieldTimer").activeSelf || Obj("MagnetTimer").activeSelf || Obj("Timer").activeSelf);
        // The nitrous button stays hidden until the hasNitrous event is raised.
        Assert.False(Obj("NitrousButton").activeSelf);
        Play("event hasNitrous true", "wait 0.02");
        Assert.True(Obj("NitrousButton").activeSelf);
        // Pausing blurs the camera and resuming removes the blur; HideHud hides the HUD even right
        // after it was made active.
        Play("click Canvas OnGamePause");
        Assert.True(Blurred);
        Play("click Canvas onGameResume", "click HudMenu SetActive True", "click Canvas HideHud");
        Assert.False(Blurred);
        Assert.False(Shown("HudMenu"));
        // hasNitrous is static and the base constructor does not reset it, so it is cleared here
        // to keep it out of later tests.
        AceEvents.hasNitrous = false;
    }

    [Fact]
    public void TheTutorialShowsForTheFirstSixRunsThenTheCountdownComesAtOnce()
    {
        // Saved values persist across loads within one test, so Infocount rises by one per load,
        // and on each of the first six loads the tutorial replaces the countdown and HUD.
        for (int run = 1; run <= 6; run++)
        {
            Play("load Desert1", "wait 0.1");
            Assert.True(Shown("TutorialInfo"));
            Assert.False(Shown("CountDown"));
            Assert.False(Shown("HudMenu"));
            Assert.Equal(run, PlayerPrefs.GetInt("Infocount"));
        }
        // Dismissing the tutorial starts the countdown, and the seventh load skips the tutorial.
        Play("click Tutorials Show_Info");
        Assert.True(Shown("CountDown"));
        Play("load Desert1", "wait 0.1");
        Assert.False(Shown("TutorialInfo"));
        Assert.True(Shown("CountDown"));
    }

    [Fact]
    public void TheWatchVideoCountdownRunsOutIntoTheLevelEndAndRestartRespawns()
    {
        // After the crash the watch-video panel is opened and left for five seconds; the countdown
        // is 25 seconds, so 20 remain and the fill reads 5 / 25 = 0.2.
        Play("load Desert1", "wait 2", "touch CHECKPOINT1", "hit", "wait 1", "click WatchVideo SetActive True", "wait 5");
        Assert.Equal(0.2f, Get<Image>("VideoFill").fillAmount, 2);
        Assert.Equal("20", Get<Text>("VideoCounter").text);
        // ShowVideo plays a click and asks for a reward video; PlayerRestart then respawns the car
        // at the checkpoint instead of ending the level.
        Play("click WatchVideo ShowVideo");
        Assert.Contains("Click", AudioSource.oneShots);
        Assert.Contains("reward video asked", Log);
        Play("click WatchVideo PlayerRestart");
        Assert.False(Shown("WatchVideo") || Shown("GameEndMenu"));
        Assert.True(Shown("HudMenu"));
        Assert.Equal(Obj("RespawnPoint1").transform.position, Car.transform.position);
        Assert.Equal(PlayerStates.Alive, User.currentState);
        // A fresh countdown runs its full 25 seconds: at 24.9 the level has not ended, and at 25.1
        // it has and the panel is hidden.
        Play("click WatchVideo SetActive True", "wait 24.9");
        Assert.False(Shown("GameEndMenu"));
        Play("wait 0.2");
        Assert.True(Shown("GameEndMenu"));
        Assert.False(Shown("WatchVideo"));
    }

    [Fact]
    public void OnCollisionStayPushesOnlyWithEveryWheelOnTheGround()
    {
        Play("load Desert1", "wait 2", "axis Vertical 1", "wait 0.02");
        CarController controller = Car.GetComponent<CarController>();
        // Only one wheel is marked grounded, so a collision must not push the car.
        controller.m_WheelColliders[0].isGrounded = true;
        Car.SendMessage("OnCollisionStay", new Collision());
        Assert.Equal(0, Body.velocity.x);
        // With every wheel grounded, a collision adds 30 per second of speed for one 0.02 second
        // step; from a velocity of 4, x becomes 4 + 0.6 = 4.6.
        Play("ground on", "wait 0.02");
        float before = Body.velocity.x;
        Car.SendMessage("OnCollisionStay", new Collision());
        Assert.Equal(before + 30 * 0.02f, Body.velocity.x, 3);
    }
}
