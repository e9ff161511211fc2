/*
 * Builds an optical bench of a candle with a red and a green laser, a thin lens, a screen and a
 * hidden ghost image, and checks the beam paths and image logic against plane geometry. BuildBench
 * places all the objects, and some tests add mirrors or walls before stepping frames. The beams
 * are read back as LineRenderer points by object name, and ShootLaser2.IntersectPoint holds the
 * crossing that ShowingPhoto uses to place the real or virtual image. Two tests check LensPower
 * and DetectPoint directly, without the bench.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class OpticsTests : EngineTest
{
    const float Tip = 0.5f, N1 = -0.5f, LensHalfWidth = 0.05f;

    GameObject candle, lens, screen, picture, ghost;
    ShowingPhoto photo;

    /// <summary>
    /// Writes public or private instance fields by name. If a name matches no field, GetField
    /// returns null and SetValue throws.
    /// </summary>
    static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Box(string name, string tag, Vector3 position, Vector3 size)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    void BuildBench(float candleX = -3f)
    {
        EngineLoop.Build(() =>
        {
            // The lens is 0.1 wide, so its faces lie at x -0.05 and 0.05 around the origin; its
            // "Break" tag makes the beams treat it as the lens.
            lens = Box("Lens", "Break", Vector3.zero, new Vector3(2 * LensHalfWidth, 2f, 1f));
            candle = new GameObject("Candle");
            candle.transform.position = new Vector3(candleX, 0f, 0f);
            var red = Lab.Child(candle, "Red laser", true).AddComponent<ShootLaser>();
            red.transform.localPosition = new Vector3(0f, Tip, 0f);
            red.material = new Material((Shader)null);
            red.N1 = N1;
            var green = Lab.Child(candle, "Green laser", true).AddComponent<ShootLaser2>();
            green.transform.localPosition = new Vector3(0f, Tip, 0f);
            // The green laser is rotated by 30°, yet the expected green path depends only on the
            // candle tip and the lens centre given in lensCenter.
            green.transform.localRotation = Quaternion.Euler(0f, 0f, 30f);
            green.lensCenter = lens.transform;
            green.materialCenter = new Material((Shader)null);

            screen = new GameObject("Screen");
            screen.transform.position = new Vector3(10f, 0f, 0f);
            photo = Lab.Child(screen, "Image", true).AddComponent<ShowingPhoto>();
            picture = Lab.Child(photo.gameObject, "Picture", false);
            SetField(photo, "RangePoint", 0.1f);
            SetField(photo, "material1", new Material((Shader)null));
            SetField(photo, "material2", new Material((Shader)null));
            SetField(photo, "Object1", candle);
            ghost = new GameObject("Ghost") { tag = "CandleGhost" };
            Lab.Child(ghost, "Candle ghost", false);
            Lab.Child(ghost, "Arrow ghost", false);
        });
    }

    static LineRenderer Beam(string name) { return GameObject.Find(name).GetComponent<LineRenderer>(); }
    static Vector3[] Points(LineRenderer line) { return Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray(); }
    static Vector2 Slope(Vector3 from, Vector3 to) { return new Vector2(to.x - from.x, to.y - from.y).normalized; }

    /// <summary>
    /// The green ray runs from the candle tip (candleX, 0.5) through the lens centre, so its slope
    /// is -0.5 / -candleX. The red ray leaves the left lens face at (-0.05, 0.5) with slope
    /// tan(asin(N1)/2), written as sin a / (1 + cos a). Setting greenSlope·x equal to 0.5 +
    /// redSlope·(x + 0.05) gives x. For candleX -3: greenSlope is -0.1667 and redSlope -0.2679, so
    /// x ≈ 0.4866 / 0.1013 ≈ 4.80 and y ≈ -0.80. For -1, x ≈ -2.10, which is a virtual image.
    /// </summary>
    static Vector2 ExpectedCrossing(float candleX)
    {
        float a = Mathf.Asin(N1);
        float redSlope = Mathf.Sin(a) / (1f + Mathf.Cos(a)), greenSlope = -Tip / -candleX;
        float x = (Tip + redSlope * LensHalfWidth) / (greenSlope - redSlope);
        return new Vector2(x, greenSlope * x);
    }

    [Fact]
    public void GreenPassesTheLensRedBendsByN1AMirrorReflectsAndTheRaysCross()
    {
        BuildBench();
        EngineLoop.Build(() => Box("Mirror", "Mirror", new Vector3(8f, -1.2f, 0f), new Vector3(4f, 0.1f, 1f)));
        EngineLoop.Step(3);

        // Several frames must still leave only one green beam object.
        Assert.Single(EngineLoop.AllObjects(), g => g.name == "Laser Beam Green");
        var green = Points(Beam("Laser Beam Green"));
        Assert.Equal(4, green.Length);
        // Green enters at the lens face and keeps its slope through the lens. It then meets the
        // mirror's top face at y -1.15 (centre -1.2 plus half of 0.1), and the mirror flips the
        // sign of the vertical direction.
        Assert.Equal(-LensHalfWidth, green[1].x, 3);
        Assert.Equal(Slope(green[0], green[1]).y, Slope(green[1], green[2]).y, 3);
        Assert.Equal(-1.15f, green[2].y, 3);
        Assert.Equal(-Slope(green[1], green[2]).y, Slope(green[2], green[3]).y, 3);

        var red = Points(Beam("Laser Beam Red"));
        Assert.Equal(Tip, red[1].y, 3);
        // Red stays level up to the lens and then bends by half of asin(N1).
        Assert.Equal(Mathf.Asin(N1) / 2f, Mathf.Atan2(red[2].y - red[1].y, red[2].x - red[1].x), 3);

        var crossing = ExpectedCrossing(-3f);
        Assert.Equal(crossing.x, ShootLaser2.IntersectPoint.x, 2);
        Assert.Equal(crossing.y, ShootLaser2.IntersectPoint.y, 2);
    }

    [Fact]
    public void TheScreenAtTheCrossingShowsTheRealImageAndACloseCandleTheVirtualOneWithItsRays()
    {
        BuildBench();
        EngineLoop.Step(2);
        Assert.False(picture.activeSelf);
        // With the screen at the crossing x, the picture appears, scaled in x by minus the
        // crossing height, and no virtual-image beam is drawn.
        screen.transform.position = new Vector3(ShootLaser2.IntersectPoint.x, 0f, 0f);
        EngineLoop.Step();
        Assert.True(picture.activeSelf);
        Assert.Equal(-ShootLaser2.IntersectPoint.y, photo.transform.localScale.x, 3);
        Assert.Equal(0, Beam("Laser Beam1").positionCount);

        // At x -1 the crossing falls behind the lens, so the picture hides. The candle ghost sits
        // at the crossing x, scaled by 11.5 times its height. Laser Beam1 and Laser Beam2 trace
        // back from the lens to that point.
        candle.transform.position = new Vector3(-1f, 0f, 0f);
        EngineLoop.Step(2);
        var crossing = ExpectedCrossing(-1f);
        Assert.Equal(crossing.x, ShootLaser2.IntersectPoint.x, 2);
        Assert.True(crossing.x < 0f);
        Assert.False(picture.activeSelf);
        Assert.True(ghost.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(ShootLaser2.IntersectPoint.x, ghost.transform.position.x, 3);
        Assert.Equal(ShootLaser2.IntersectPoint.y * 11.5f, ghost.transform.localScale.x, 3);
        var toRed = Points(Beam("Laser Beam1"));
        var toGreen = Points(Beam("Laser Beam2"));
        // Unity's vector == allows a tiny tolerance, unlike the exact Equals that Assert.Equal
        // would use.
        Assert.True(new Vector2(-LensHalfWidth, Tip) == (Vector2)toRed[0]);
        Assert.True(ShootLaser2.IntersectPoint == (Vector2)toRed[1] && ShootLaser2.IntersectPoint == (Vector2)toGreen[1]);
        // Swapping Object1 for an arrow must switch to the second ghost child. Moving the candle
        // to -5 puts the crossing near x 2.9, in front of the lens, so that ghost hides again.
        SetField(photo, "Object1", Lab.Off("Arrow"));
        EngineLoop.Step();
        Assert.True(ghost.transform.GetChild(1).gameObject.activeSelf);
        candle.transform.position = new Vector3(-5f, 0f, 0f);
        EngineLoop.Step(2);
        Assert.False(ghost.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void MovingTheBodyFromTheWallChangesTheFieldOfViewAndRenderSize()
    {
        // The wall stays at the origin, so the body's z is its distance from it. Distances 5, 7
        // and 3 must give fields of view of 5.5, 8.5 and 170 and texture sizes of 40, 60 and 20.
        var power = Make<LensPower>();
        power.Body = new GameObject("Body").transform;
        power.Wall = new GameObject("Wall").transform;
        power.cameraRender = Make<Camera>();
        power.renderTexture = new RenderTexture(256, 256, 16);
        power.Body.position = new Vector3(0f, 0f, 5f);
        EngineLoop.Step();
        Assert.Equal(5.5f, power.cameraRender.fieldOfView, 3);
        Assert.Equal(40, power.cameraRender.targetTexture.width);
        Assert.Equal(40, power.cameraRender.targetTexture.height);
        power.Body.position = new Vector3(0f, 0f, 7f);
        EngineLoop.Step();
        Assert.Equal(8.5f, power.cameraRender.fieldOfView, 3);
        Assert.Equal(60, power.renderTexture.width);
        power.Body.position = new Vector3(0f, 0f, 3f);
        EngineLoop.Step();
        Assert.Equal(170f, power.cameraRender.fieldOfView);
        Assert.Equal(20, power.renderTexture.width);
    }

    [Fact]
    public void ABeamEndsAtAPlainColliderOr30UnitsOnAndGoesWithItsShooter()
    {
        BuildBench();
        // With the lens collider gone, red travels level to the wall. Its front face at 5 minus
        // 0.1 gives the hit point 4.9. Without the wall the beam ends 30 units on.
        Object.Destroy(lens.GetComponent<BoxCollider>());
        var wall = Box("Wall", "Untagged", new Vector3(5f, 0f, 0f), new Vector3(0.2f, 10f, 1f));
        EngineLoop.Step();
        var red = Points(Beam("Laser Beam Red"));
        Assert.True(new Vector3(4.9f, Tip, 0f) == red[1]);
        Object.Destroy(wall);
        EngineLoop.Step();
        red = Points(Beam("Laser Beam Red"));
        Assert.Equal(2, red.Length);
        Assert.Equal(30f, red[1].x - red[0].x, 3);
        // Two facing mirrors bounce the beam back and forth, and the test expects the line to stop
        // at 101 points.
        Box("Mirror", "Mirror", new Vector3(5f, 0f, 0f), new Vector3(0.2f, 10f, 1f));
        Box("Mirror", "Mirror", new Vector3(-5f, 0f, 0f), new Vector3(0.2f, 10f, 1f));
        EngineLoop.Step();
        Assert.Equal(101, Beam("Laser Beam Red").positionCount);
        candle.SetActive(false);
        // GameObject.Find only returns active objects, so hiding the candle must leave no active
        // beam by either name.
        Assert.Null(GameObject.Find("Laser Beam Red"));
        Assert.Null(GameObject.Find("Laser Beam Green"));
    }

    [Fact]
    public void ParallelRaysHaveNoCrossing()
    {
        // As point pairs, (0,0)-(1,0) and (0,1)-(1,1) are both horizontal, so no crossing is
        // reported and the point comes back as zero.
        var point = DetectPoint.GetIntersectionPointCoordinates(Vector2.zero, Vector2.right, Vector2.up, Vector2.one, out bool found);
        Assert.False(found);
        Assert.Equal(Vector2.zero, point);
    }
}
