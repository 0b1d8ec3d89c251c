using UnityEngine;
using Xunit;

public class DrivingTests
{
    static WheelCollider Wheel(string name) { return Play.Get<WheelCollider>(name); }

    static void Race(BaseProfile.Controls controls)
    {
        Play.Scene("Game", () => MApplication.instance.profile.controls = controls);
    }

    [Fact]
    public void SlideSchemeSteersTheCarWithTheJoystickAndHidesTheRotatingWheel()
    {
        Race(BaseProfile.Controls.SLIDE);
        Assert.False(Play.Active("WheelJoystick"));
        Play.Run("touch 0 Began 400 200", "frames 1", "touch 0 Moved 450 200", "frames 30");
        Assert.Equal(15f, Wheel("WheelFL").steerAngle, 3);
        Play.Run("touch 0 Ended 450 200", "frames 30");
        Assert.Equal(0f, Wheel("WheelFL").steerAngle, 3);
        // A wheel without the rotating control still steers.
        Play.Get<UIWheel>("UIWheel").WheelJoystick = null;
        Play.Run("touch 0 Began 400 200", "frames 1", "touch 0 Moved 450 200", "frames 30");
        Assert.Equal(15f, Wheel("WheelFL").steerAngle, 3);
    }

    [Fact]
    public void AccelerometerSchemeSteersByTheTiltFromTheStartingHold()
    {
        Race(BaseProfile.Controls.ACCELEROMETR);
        Play.Run("tilt 0.6 0 0", "frames 60");
        Assert.Equal(30f * 0.45f * 0.45f * 0.45f * 10.97f, Wheel("WheelFR").steerAngle, 2);
    }

    [Fact]
    public void RotatingWheelTurnsWithTheCirclingFingerWithinItsLimitAndGoesBackWhenLifted()
    {
        Race(BaseProfile.Controls.ROTATE);
        Assert.False(Play.Get<SpriteRenderer>("UIWheel").enabled);
        Play.Get<WheelJoystick>("WheelJoystick").maxMinAngle = 10;
        Play.Run("touch 0 Began 100 100", "frames 1", "touch 0 Moved 150 100", "frames 1", "touch 0 Moved 150 150", "frames 1");
        Assert.Equal(10f, Play.AngleZ(Host.Find("Wheel").transform), 3);
        Play.Run("touch 0 Ended 150 150", "frames 400");
        Assert.Equal(0f, Play.AngleZ(Host.Find("Wheel").transform), 1);
        // A touch the system cancels lets go too.
        Play.Run("touch 0 Began 100 100", "frames 1", "touch 0 Moved 150 100", "frames 1", "touch 0 Moved 150 150", "frames 1");
        Play.Run("touch 0 Canceled 150 150", "frames 400");
        Assert.Equal(0f, Play.AngleZ(Host.Find("Wheel").transform), 1);
    }

    [Fact]
    public void PedalsDriveAndBrakeReverseTogglesAndGearsChangeTheLabel()
    {
        Race(BaseProfile.Controls.UNDEFINED);
        Play.Run("press ThrottleBtn", "frames 1");
        Assert.True(Wheel("WheelBL").motorTorque < 0);
        Play.Run("cancel ThrottleBtn", "frames 1");
        Assert.Equal(0f, Wheel("WheelBL").motorTorque);
        Play.Run("tap ReverseBtn", "press ThrottleBtn", "frames 1");
        Assert.True(Wheel("WheelBL").motorTorque > 0);
        Play.Run("press BrakeBtn");
        Assert.All(new[] { "WheelFL", "WheelFR", "WheelBL", "WheelBR" }, name => Assert.Equal(100f, Wheel(name).brakeTorque));
        Play.Run("release BrakeBtn");
        Assert.Equal(0f, Wheel("WheelFL").brakeTorque);
        tk2dTextMesh label = Play.Get<tk2dTextMesh>("GearLabel");
        Play.Run("tap GearUpBtn");
        Assert.Equal("1", label.text);
        Play.Run("tap GearUpBtn");
        Assert.Equal("2", label.text);
        Play.Run("tap GearDownBtn", "tap GearDownBtn");
        Assert.Equal("R", label.text);
    }

    [Fact]
    public void JoystickSteersWithXAndThrottlesOrBrakesWithYAgainstTheSpin()
    {
        Race(BaseProfile.Controls.UNDEFINED);
        Host.Find("Controls").SetActive(false);
        Host.Find("UIWheel").SetActive(false);
        JoystickControlAdapter adapter = new GameObject("JoystickDriving").AddComponent<JoystickControlAdapter>();
        adapter.player = Play.Get<PlayerController>("Player");
        adapter.mainWheel = Wheel("WheelBL");
        adapter.movementJoystick = Play.Get<CNJoystick>("SlideJoystick");
        Play.Run("touch 0 Began 400 200", "frames 1", "touch 0 Moved 430 160", "frames 3");
        Assert.Equal(9f, Wheel("WheelFL").steerAngle, 3);
        Assert.True(Wheel("WheelBL").motorTorque > 0);
        Play.Run("rpm WheelBL -50", "frames 1");
        Assert.Equal(40f, Wheel("WheelBL").brakeTorque, 3);
    }

    [Fact]
    public void EngineShiftsUpSplitsCurveTorqueOverTheDrivenWheelsAndShowsItsReadOut()
    {
        Race(BaseProfile.Controls.UNDEFINED);
        EngineController engine = Play.Get<EngineController>("Engine");
        Play.Run("rpm WheelBL -100", "press ThrottleBtn", "frames 1");
        Assert.Equal(1f, engine.CalcRPMValue(), 3);
        Assert.Equal(-500f, Wheel("WheelBL").motorTorque, 3);
        Assert.Equal(-500f, Wheel("WheelBR").motorTorque, 3);
        Assert.Equal(1.2f, engine.engineSource.pitch, 3);
        Assert.True(engine.smoke.activeSelf);
        engine.GUIenabled = true;
        Assert.Contains("Engine rpm = -100", Play.Output("frames 1"));
    }

    [Fact]
    public void SpeedometerNeedleFollowsTheWheelsSpeed()
    {
        Race(BaseProfile.Controls.UNDEFINED);
        Play.Run("rpm WheelBL 100", "frames 400");
        float speed = 100 * 0.4f * 2 * 3.14f * 60 * 0.001f;
        Assert.InRange(Play.AngleZ(Host.Find("MeterArrow").transform), -speed - 3, -speed + 3);
    }

    [Fact]
    public void JoystickSpinsTheCarsBody()
    {
        Play.Scene(null);
        CNJoystick joystick = new GameObject("Joystick").AddComponent<CNJoystick>();
        GameObject car = new GameObject("Car");
        Rigidbody body = car.AddComponent<Rigidbody>();
        car.AddComponent<PlayerSpinController>().joystick = joystick;
        Play.Run("touch 0 Began 400 200", "frames 1", "touch 0 Moved 450 200", "frames 2");
        Assert.True(body.angularVelocity.z < 0);
        Assert.Equal(0f, body.angularVelocity.x);
    }
}
