/*
 * Drives a free-fall lab scene frame by frame through the EngineLoop harness and checks what the
 * learner sees. BuildScene wires a stand with a hidden reference marker parented to it, a
 * crucible, a ball with a fully frozen Rigidbody and a disabled drag component, a time label and a
 * hidden warning, and every test calls it first. DragTo and Land stand in for mouse and physics
 * input. The tests then step or run the loop and read the time text, the ball's constraints, the
 * marker's visibility and the controller's CanStart flag.
 */
using EvlaTro.Physics.ZalveRen;
using TMPro;
using UnityEngine;
using Xunit;

public class FreeFallTests : EngineTest
{
    Camera camera;
    /// <summary>
    /// The marker stays hidden until a drop has landed: the drop test expects it shown after
    /// landing and hidden again once the ball is dragged back onto it.
    /// </summary>
    GameObject stand, marker, ball, crucible, warning;
    TextMeshProUGUI time;
    FreeFallController controller;

    void BuildScene()
    {
        EngineLoop.Build(() =>
        {
            camera = Lab.MainCamera(new Vector3(0f, 1f, -10f));
            crucible = Lab.Thing("Crucible");
            stand = Lab.Thing("Stand", "Untagged", new Vector3(0.5f, 0.5f, 0f));
            marker = Lab.Thing("Sphere Refernce", "Untagged", new Vector3(0.5f, 0.5f, 0f), stand.transform);
            marker.SetActive(false);
            var moveable = stand.AddComponent<MoveableStand>();
            Lab.Set(moveable, "DropPoint", marker.transform);
            Lab.Set(moveable, "Crucible", crucible.transform);
            time = new GameObject("Time").AddComponent<TextMeshProUGUI>();
            controller = new GameObject("FreeFall").AddComponent<FreeFallController>();
            Lab.Set(controller, "TimeText", time);
            warning = new GameObject("Warning");
            warning.SetActive(false);

            ball = Lab.Thing("Ball", "Untagged", new Vector3(0.5f, 0.5f, 0f), stand.transform);
            // FreezeAll holds the ball on the stand until a click; with a height set, the drop
            // test expects the click to loosen it to FreezeRotation.
            ball.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            var drag = ball.AddComponent<MouseTarget2D>();
            drag.MovLimitX = new Vector2(2f, 0f);
            drag.MovLimitYL = 1f;
            drag.MovLimitYM = 3f;
            drag.enabled = false;
            var ballController = ball.AddComponent<BallController>();
            Lab.Set(ballController, "freeFallController", controller);
            Lab.Set(ballController, "RefrenceGameObject", marker);
            Lab.Set(ballController, "MoveableStand", moveable);
            Lab.Set(ballController, "WarnningMessage", warning);
        });
        // One step after Build lets every component run its start-up before any test input
        // arrives.
        EngineLoop.Step();
    }

    void DragTo(GameObject target, Vector3 world)
    {
        // Converts the world point to screen space through the scene camera, so the press lands
        // where the drag should go; BuildScene must have set the camera first.
        Input.mousePosition = camera.WorldToScreenPoint(world);
        EngineLoop.MouseDown(target);
        EngineLoop.Step();
    }

    /// <summary>The physics engine's part: the ball falls into the crucible.</summary>
    void Land()
    {
        // The ball is moved onto the crucible before the collision so that its position and the
        // contact agree, as a real fall would leave them.
        ball.transform.position = crucible.transform.position;
        EngineLoop.Collide(ball, crucible);
    }

    [Fact]
    public void ADropFromTheStandIsTimedAndTheBallDraggedBackIsReadyAgain()
    {
        BuildScene();
        DragTo(stand, new Vector3(0.5f, 1.5f, 0f));
        EngineLoop.MouseUp();
        // Dragging the stand to y 1.5 is expected to report a distance of 1.5, compared to three
        // decimal places.
        Assert.Equal(1.5f, stand.GetComponent<MoveableStand>().GetDistance(), 3);

        EngineLoop.Click(ball);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, ball.GetComponent<Rigidbody>().constraints);
        Assert.False(warning.activeSelf);
        EngineLoop.Run(0.4f);
        // After a 0.4 s run the label reads 0.42 s; the same reading after landing and a further
        // 0.5 s shows that landing stops the clock.
        Assert.Equal("0.42 s", time.text);
        Land();
        EngineLoop.Run(0.5f);
        Assert.Equal("0.42 s", time.text);
        Assert.True(marker.activeSelf);
        Assert.False(controller.CanStart);

        DragTo(ball, marker.transform.position);
        // Unity's Vector3 == allows tiny float differences, so the dragged ball counts as sitting
        // on the marker.
        Assert.True(marker.transform.position == ball.transform.position);
        EngineLoop.Collide(ball, marker);
        EngineLoop.MouseUp();
        EngineLoop.Step();
        Assert.False(marker.activeSelf);
        Assert.True(controller.CanStart);
        EngineLoop.Click(ball);
        // The second drop starts a fresh clock, which reads 0.02 s right after the click.
        Assert.Equal("0.02 s", time.text);
    }

    [Fact]
    public void WithNoHeightTheClickShowsTheWarningAndTheBallStays()
    {
        BuildScene();
        EngineLoop.Click(ball);
        // Five steps give the warning time to appear; with no height set the ball stays FreezeAll
        // and the time label stays empty.
        EngineLoop.Step(5);
        Assert.True(warning.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeAll, ball.GetComponent<Rigidbody>().constraints);
        Assert.True(controller.CanStart);
        Assert.True(string.IsNullOrEmpty(time.text));
    }

    [Fact]
    public void LandingWithTheMouseHeldKeepsTheClockRunning()
    {
        BuildScene();
        DragTo(stand, new Vector3(0.5f, 1f, 0f));
        EngineLoop.MouseUp();
        EngineLoop.Click(ball);
        // The mouse is held through the first landing, and the test expects the clock to keep
        // running to 1.02 s; only the second landing, made with the button up, stops it.
        Input.SetMouseButton(0, true);
        Land();
        Input.SetMouseButton(0, false);
        EngineLoop.Run(1f);
        Assert.Equal("1.02 s", time.text);
        Land();
        EngineLoop.Run(1f);
        Assert.Equal("1.02 s", time.text);
    }
}
