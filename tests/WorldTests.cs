/*
 * Integration tests that load a level through Play's commands and check the camera modes, the
 * lift, the physics panel, gates, helper transforms and scene-view icons. Each test starts with
 * Launch, which clears PlayerPrefs and reloads the scene, and then continues with Run, which keeps
 * that scene, so later checks see the effects of earlier commands. Assertions read both the
 * printed output (animator, sound, label and gizmo lines) and live objects such as GameManager.GM,
 * RoadBlock.RB and SmoothFollow.SF.
 */
using UnityEngine;
using Xunit;
using static Play;

public class WorldTests
{
    [Fact]
    public void CameraModesCycleDefaultTopInsideLongAndTheMapToggles()
    {
        Launch(Level1);
        var views = new List<(float, float)>();
        // Four switches record the follow distance and height after each one, so the expected list
        // fixes both the values and the order the modes cycle in.
        for (int i = 0; i < 4; i++)
        {
            Run("send GameManager CameraModeSwitch");
            views.Add((SmoothFollow.SF.distance, SmoothFollow.SF.height));
        }
        Assert.Equal(new[] { (4f, 25f), (1.6f, 0.5f), (19f, 16f), (10f, 3.7f) }, views);
        // The wait lets the map view take effect before the orthographic check; the second toggle
        // back is expected to apply with no wait.
        Run("send PlayerCamera MapView", "wait 0.1");
        var camera = GameObject.Find("PlayerCamera").GetComponent<Camera>();
        Assert.True(camera.orthographic && !Shown("Controls"));
        Assert.Equal(250, camera.orthographicSize);
        Run("send PlayerCamera MapView");
        Assert.False(camera.orthographic);
        Assert.True(Shown("Controls"));
    }

    [Fact]
    public void TheCameraFollowsBehindTheTractorsHeading()
    {
        // A yaw of 90 points the tractor along +x, so after five seconds the camera should sit at
        // x = -10, 10 units behind it and 3.7 up, the same pair as the last mode in the cycle.
        Launch(Level1, "set Tractor1 Transform.rotation 0,90,0", "wait 5");
        var camera = GameObject.Find("PlayerCamera").transform.position;
        Assert.Equal(new[] { -10, 3.7f, 0 }, new[] { camera.x, camera.y, camera.z }, (a, b) => Math.Abs(a - b) < 0.01f);
    }

    [Fact]
    public void LiftRaisesAndLowersWithItsSoundsAndTheTrailerBrakes()
    {
        // OpenLift toggles: the first call opens the lift and brakes the trailer wheels at 1000,
        // and the second closes it and releases the brakes to 0.
        var output = Launch(Level1, "send GameManager OpenLift");
        Assert.Contains("animator Lift: Open True\nsound GameManager: liftOpen", output);
        Assert.Equal(1000, GameManager.GM.RomorkWheelCollider_R.brakeTorque);
        Assert.Contains("sound GameManager: liftClose", Run("send GameManager OpenLift"));
        Assert.Equal(0, GameManager.GM.RomorkWheelCollider_L.brakeTorque);
    }

    [Fact]
    public void PhysicsSlidersSetTheTractorsBodyAndLabels()
    {
        // SaveSettings copies the slider values onto the first car model's Rigidbody, and "show"
        // prints the labels with drag values to two decimals.
        var output = Launch("send MenuManager OpenSettingsPage", "wait 0.1", "set MassSlider Slider.value 2000", "set DragSlider Slider.value 0.3", "set AngularDragSlider Slider.value 0.2", "send PhysicsPanel SaveSettings", "wait 0.1", "show");
        var body = GameManager.GM.CarModels[0].GetComponent<Rigidbody>();
        Assert.Equal(new[] { 2000, 0.3f, 0.2f }, new[] { body.mass, body.drag, body.angularDrag });
        Assert.Contains("MassText: 2000\nDragText: 0.30\nAngularDragText: 0.20", output);
        Run("send PhysicsPanel DefaultSettings");
        Assert.Equal(new[] { 1300, 0.1f, 0.05f }, new[] { body.mass, body.drag, body.angularDrag });
    }

    /// <summary>
    /// Extra commands such as gate settings run after the level loads, before the gate is entered
    /// with Tractor1 and the tractor is placed 25 units along z.
    /// </summary>
    static string Gate(int level, params string[] commands) =>
        Launch(new[] { "key U", "send GameManager GetLevelID " + level, "wait 0.1" }.Concat(commands).Concat(new[] { "enter Gate Tractor1", "set Tractor1 Transform.position 0,0,25", "wait 4.1" }).ToArray());

    [Fact]
    public void GatesOpenNearTheTractorAndCloseFarAway()
    {
        Assert.Contains("animator Block: Active True", Gate(2));
        Assert.True(RoadBlock.RB.Trigger);
        Assert.Contains("animator Block: Active False", Run("set Tractor1 Transform.position 0,0,131", "wait 0.1"));
        Assert.False(RoadBlock.RB.Trigger);
        // Levels 1 and 3 are the gate's active levels, which is why a secure gate opens on level 3
        // but not on level 2.
        Assert.Equal(new[] { 1, 3 }, GameObject.Find("GateStatus").GetComponent<GateStatus>().ActiveLevelsIntArray);
    }

    [Fact]
    public void SecureGatesOpenOnlyOnTheirLevels()
    {
        Assert.DoesNotContain("Block: Active", Gate(2, "set Gate RoadBlock.secureGate true"));
        Assert.Contains("animator Block: Active True", Gate(3, "set Gate RoadBlock.secureGate true"));
    }

    [Fact]
    public void LoopingGatesCycleOnlyOnTheirLevels()
    {
        var output = Gate(3, "set Gate RoadBlock.loop true", "set Gate RoadBlock.delay 1");
        // Splitting on "Active True" gives more than two pieces only when the gate opened at least
        // twice in 4.1 seconds with a 1-second delay.
        Assert.True(output.Split("Active True").Length > 2 && output.Contains("Active False"));
        // Far away the loop keeps cycling, so 4 seconds hold three or four state changes.
        Assert.InRange(Run("set Tractor1 Transform.position 0,0,131", "wait 4").Split("Active").Length - 1, 3, 4);
        Assert.DoesNotContain("Active False", Gate(2, "set Gate RoadBlock.loop true"));
        Assert.False(RoadBlock.RB.loop);
    }

    [Fact]
    public void WorldHelpersFollowWhatTheyTrack()
    {
        Launch(Level1, "set Remork Transform.position 5,3,-10", "set Remork Transform.rotation 0,30,0", "set SteeringWheel SteeringWheel.wheelAngle 30", "set Tractor1 Transform.position 0,0,0", "wait 0.1");
        Assert.Equal("3.634,3.4,-10.366", GameObject.Find("WheelL").transform.position.ToString());
        Run("set Remork Transform.position 5,0,-10", "wait 0.02");
        Assert.Equal(0.5f, GameObject.Find("WheelR").transform.position.y, 0.001f);
        var shadow = GameObject.Find("TrailerShadow").transform;
        Assert.Equal("5,0,-10 0,30,0", shadow.position + " " + shadow.eulerAngles);
        Assert.Equal(30, GameObject.Find("CabinWheel").transform.localEulerAngles.y, 0.01f);
        var indicator = GameObject.Find("Indicator").transform;
        Assert.Equal("1,1,1 0,180,0", indicator.localScale + " " + indicator.eulerAngles);
        var icon = GameObject.Find("LoadingIcon").transform;
        var turned = icon.eulerAngles.z;
        Run("wait 0.02");
        // Each 0.02-second step turns the icon by -10 degrees, so a z of 5 becomes 355.
        Assert.Equal((turned + 350) % 360, icon.eulerAngles.z, 0.01f);
        var platform = GameObject.Find("Platform").transform;
        Run("send MenuManager OpenMenu", "wait 0.02");
        turned = platform.eulerAngles.y;
        Run("wait 0.02");
        // Once the menu is open, the platform turns 0.4 degrees for each 0.02-second step.
        Assert.Equal(turned + 0.4f, platform.eulerAngles.y, 0.01f);
    }

    [Fact]
    public void SceneViewIconsMarkTheParkSpotTrailerAndTractors()
    {
        var output = Launch(Level1, "gizmos");
        Assert.Contains("gizmo ParkGizmo.png at 21,10,50", output);
        Assert.Contains("gizmo RemorkGizmo.png at 0,0,-10", output);
        Assert.Contains("gizmo TractorGizmo.png at 0,0,0", output);
    }
}
