/*
 * Drives the Stage1-1 scene frame by frame through Host and checks the camera rig: CameraAxis
 * follows the player, the mouse turns it within a pitch clamp, R cycles lock-on targets and puts a
 * reticle on them, and a canvas button swaps to a mouse-driven debug camera. Private CameraMove
 * fields are read through Field.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

// The TPS camera and lock-on, the debug and mini-map cameras.
public class CameraTests : SceneTest
{
    public CameraTests() : base("Stage1-1") { }

    /// <summary>
    /// Looked up by name on every access, so it always reads the live scene object.
    /// </summary>
    Transform Axis => Find("CameraAxis").transform;

    [Fact]
    public void TheCameraFollowsThePlayerTurnsWithTheMouseAndLocksOnWithR()
    {
        Place("Player", 5, 0, 2);
        // One frame of Mouse X 10 and Mouse Y 5 gives yaw 20 and pitch 350, that is minus 10: two
        // degrees per axis unit, with positive Mouse Y lowering the pitch angle.
        Host.SetAxis("Mouse X", 10);
        Host.SetAxis("Mouse Y", 5);
        Host.Step(1);
        // The axis sits 3 units above the player, and the mini-map camera sits 30 above.
        Assert.Equal(new Vector3(5, 3, 2), Axis.position);
        Assert.Equal(new Vector3(350, 20, 0), Axis.eulerAngles);
        Assert.Equal(new Vector3(5, 30, 2), Find("MiniMapCamera").transform.position);

        Place("Player", 0, 0, 25);
        // Two frames let the ghost area at z 25 pop its ghosts before R looks for a target.
        Host.Step(2);
        Host.Press(KeyCode.R);
        Host.Step(1);
        var target = Find("CameraAxis").GetComponent<CameraMove>();
        var locked = (GameObject)Field(target, "m_lockOnTarget");
        Assert.Equal("Ghost(Clone)", locked.name);
        // When locked on, the axis faces the target from its own spot, which is the player's
        // position raised by 3.
        Assert.Equal(Quaternion.LookRotation(locked.transform.position - new Vector3(0, 3, 25)).eulerAngles, Axis.eulerAngles);
        Assert.NotNull(locked.transform.Find("Reticle(Clone)"));
    }

    [Fact]
    public void PitchStaysWithinSixtyDegreesEitherWay()
    {
        // Ten frames of Mouse Y 5 would reach minus 100 degrees, but the clamp stops the pitch at
        // minus 60, which reads back as 300.
        for (int i = 0; i < 10; i++)
        {
            Host.SetAxis("Mouse Y", 5);
            Host.Step(1);
        }
        Assert.Equal(300f, Axis.eulerAngles.x, 2);
        // Twenty frames of minus 5 swing the pitch by plus 200 from minus 60, so the upper clamp
        // holds it at 60.
        for (int i = 0; i < 20; i++)
        {
            Host.SetAxis("Mouse Y", -5);
            Host.Step(1);
        }
        Assert.Equal(60f, Axis.eulerAngles.x, 2);
    }

    [Fact]
    public void RCyclesTheTargetsThenNoneTurnsBackAndTheReticleSitsLowerOnRex()
    {
        Place("Player", 0, 0, 60);
        Host.Step(2);
        var rex = Find("BossArea/Rex(Clone)");
        var move = Find("CameraAxis").GetComponent<CameraMove>();
        // Only Rex is in reach, so the first R takes Rex and the second one runs past the list to
        // no target.
        Host.Press(KeyCode.R);
        Host.Step(1);
        Assert.Same(rex, Field(move, "m_lockOnTarget"));
        Assert.Equal(new Vector3(0, 1.3f, 2), rex.transform.Find("Reticle(Clone)").localPosition);

        // Turning the player to yaw 90 gives the released camera a heading to return to within 30
        // frames.
        Find("Player").transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Press(KeyCode.R);
        Host.Step(1);
        Assert.Null(Field(move, "m_lockOnTarget"));
        Assert.False((bool)Field(move, "m_isLock"));
        Host.Step(30);
        Assert.Equal(90f, Axis.eulerAngles.y, 1);
        Assert.Equal(0f, Axis.eulerAngles.x, 1);
        Host.Step(1);
        Assert.Null(rex.transform.Find("Reticle(Clone)"));
    }

    [Fact]
    public void TheCanvasButtonSwapsToTheDebugCameraWhichMovesWithTheMouse()
    {
        var tps = Get<Camera>("CameraAxis/Main Camera");
        var debug = Get<Camera>("DebugCamera");
        Host.Step(1);
        Assert.False(debug.enabled);
        // The click lands on the canvas button at this screen spot. It hands the view and the
        // canvas world camera to the debug camera.
        Host.MoveMouse(900, 500);
        Host.Step(1);
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        Assert.True(debug.enabled && !tps.enabled);
        Assert.Same(debug, Get<Canvas>("Canvas").worldCamera);

        var cam = debug.transform;
        Host.SetAxis("Mouse ScrollWheel", 2);
        Host.Step(1);
        Assert.Equal(new Vector3(0, 5, -8), cam.position);
        Host.MoveMouse(100, 100);
        Host.Press(KeyCode.Mouse2, true);
        Host.Step(1);
        // A middle-button drag of 60 by 30 pixels pans the camera by minus 0.3 and minus 0.15,
        // which is 0.005 units per pixel against the drag.
        Host.MoveMouse(160, 130);
        Host.Step(1);
        Host.Release(KeyCode.Mouse2);
        Assert.Equal(new Vector3(-0.3f, 4.85f, -8), cam.position);
        Host.Press(KeyCode.Mouse1, true);
        Host.Step(1);
        // A right-button drag of 40 pixels yaws the camera by 12 degrees, 0.3 per pixel.
        Host.MoveMouse(200, 130);
        Host.Step(1);
        Host.Release(KeyCode.Mouse1);
        Assert.Equal(12f, cam.eulerAngles.y, 2);

        Get<CameraManager>("CameraManager").PushButton();
        Assert.True(tps.enabled && !debug.enabled);
        Assert.Same(tps, Get<Canvas>("Canvas").worldCamera);
    }
}
