/*
 * Checks the camera, light, ball and GUI-scaling components one at a time, without the table. Each
 * test makes a target object, adds one component, sets Input or Screen, and steps frames or
 * seconds before reading transforms or component values. The constructor calls Engine.Reset before
 * every test.
 */
using UnityEngine;
using Xunit;

/// <summary>The camera, light and ball components, each on the few objects its test makes.</summary>
public class KomponenteTests
{
    public KomponenteTests() => Engine.Reset();

    static Transform Meta(float x, float y, float z)
    {
        var meta = new GameObject("meta");
        meta.transform.position = new Vector3(x, y, z);
        return meta.transform;
    }

    /// <summary>
    /// A touch at height 100 that moved only along x by dx; two with opposite dx pinch or spread,
    /// one alone drags.
    /// </summary>
    static Touch Dodir(float x, float dx) =>
        new Touch { phase = TouchPhase.Moved, position = new Vector2(x, 100), deltaPosition = new Vector2(dx, 0) };

    [Fact]
    public void OrbitTouchZoomsAndTurns()
    {
        var meta = Meta(0, 0, 0);
        var orbit = new GameObject("kamera").AddComponent<OrbitTouch>();
        orbit.target = meta;
        // A first frame before any touch is set, so the component has started.
        Engine.Frame();
        Input.touches = new[] { Dodir(100, -10), Dodir(130, 10) };
        Engine.Frame();
        // Two fingers spreading by 10 each bring the camera to 8 units from the target.
        Assert.Equal(8, orbit.transform.position.magnitude, 3);

        Input.touches = new[] { Dodir(100, 10) };
        Engine.Frame();
        Assert.Equal(20, orbit.transform.eulerAngles.y, 2);

        meta.rotation = Quaternion.Euler(0, 0, 180);
        Engine.Frame();
        // With the target turned half a turn about z, the camera's rotation is back at identity.
        Assert.Equal(0, Quaternion.Angle(Quaternion.identity, orbit.transform.rotation), 2);

        Input.touches = new[] { Dodir(0, -500), Dodir(1000, 500) };
        Engine.Frame();
        // A very wide spread stops at a distance of 1.
        Assert.Equal(1, orbit.transform.position.magnitude, 3);
    }

    [Fact]
    public void SmoothFollow2DEasesXAndY()
    {
        var meta = Meta(10, 5, 7);
        var prati = new GameObject("prati").AddComponent<SmoothFollow2D>();
        prati.target = meta;
        Engine.Run(0.2f);
        Assert.InRange(prati.transform.position.x, 1, 9);
        Assert.InRange(prati.transform.position.y, 0.5f, 4.5f);
        Engine.Run(3);
        Assert.Equal(10, prati.transform.position.x, 2);
        Assert.Equal(5, prati.transform.position.y, 2);
        // Only x and y follow the target; z stays 0 although the target is at 7.
        Assert.Equal(0, prati.transform.position.z);
    }

    [Fact]
    public void FollowTransformCopiesPositionAndFacingOnlyWithFaceForward()
    {
        var meta = Meta(1, 2, 3);
        meta.rotation = Quaternion.Euler(0, 90, 0);
        var prati = new GameObject("prati").AddComponent<FollowTransform>();
        prati.targetTransform = meta;
        Engine.Frame();
        Assert.Equal(new Vector3(1, 2, 3), prati.transform.position);
        // Without faceForward only the position is copied and the facing stays +z; with it, the
        // target's 90-degree yaw turns it to +x.
        Assert.Equal(1, prati.transform.forward.z, 4);
        prati.faceForward = true;
        Engine.Frame();
        Assert.Equal(1, prati.transform.forward.x, 4);
    }

    [Fact]
    public void FollowerStaysOneAbove()
    {
        var meta = Meta(1, 2, 3);
        var prati = new GameObject("prati").AddComponent<follower>();
        prati.objectToFollow = meta;
        prati.offset = new Vector3(5, 5, 5);
        Engine.Frame();
        // The result is the target plus one on y, whatever offset is set to.
        Assert.Equal(new Vector3(1, 3, 3), prati.transform.position);
    }

    [Fact]
    public void SmoothLookAtTurnsTowardItsTarget()
    {
        var meta = Meta(10, 0, 0);
        var gleda = new GameObject("kamera").AddComponent<SmoothLookAt>();
        gleda.target = meta;
        Engine.Frame();
        Assert.InRange(gleda.transform.forward.x, 0.01f, 0.9f);
        Engine.Run(2);
        Assert.Equal(1, gleda.transform.forward.x, 3);
        gleda.target = null;
        meta.position = new Vector3(0, 0, 10);
        Engine.Frame();
        // With no target the last rotation is kept.
        Assert.Equal(1, gleda.transform.forward.x, 3);
    }

    [Fact]
    public void ObliqueNearPutsTheNearClipPlaneOnThePlane()
    {
        var kamera = new GameObject("kamera");
        kamera.transform.position = new Vector3(0, 5, -10);
        var cam = kamera.AddComponent<Camera>();
        var ravan = new GameObject("ravan");
        kamera.AddComponent<ObliqueNear>().plane = ravan.transform;
        Engine.Frame();
        float DubinaNdc(Vector3 p)
        {
            var v = cam.worldToCameraMatrix.MultiplyPoint(p);
            var c = cam.projectionMatrix * new Vector4(v.x, v.y, v.z, 1);
            return c.z / c.w;
        }
        // The camera is at (0,5,-10) and the plane object at the origin; points with y 0 come out
        // at NDC depth -1, on the near plane, and a point 2 below lies inside the depth range.
        Assert.Equal(-1, DubinaNdc(new Vector3(0, 0, 10)), 3);
        Assert.Equal(-1, DubinaNdc(new Vector3(3, 0, 20)), 3);
        Assert.InRange(DubinaNdc(new Vector3(0, -2, 10)), -0.999f, 1);
    }

    [Fact]
    public void LightingFlashesThenFades()
    {
        var svetlo = new GameObject("svetlo");
        var light = svetlo.AddComponent<Light>();
        var lighting = svetlo.AddComponent<Lighting>();
        lighting.flashFlg = true;
        Engine.Frame();
        // Once the flash starts the light is off at first, on at intensity 1 after 0.3 s, and
        // about half after another 0.5 s.
        Assert.False(light.enabled);
        Engine.Run(0.3f);
        Assert.True(light.enabled);
        Assert.Equal(1, light.intensity, 1);
        Engine.Run(0.5f);
        Assert.Equal(0.5f, light.intensity, 1);
    }

    [Fact]
    public void RollABallRollsOneTurnPerCircumference()
    {
        var lopta = new GameObject("lopta");
        lopta.AddComponent<Rigidbody>().useGravity = false;
        lopta.AddComponent<Collider>();
        lopta.AddComponent<RollABall>().speed = 100;
        Input.acceleration = new Vector3(1, 0, 0);
        Engine.Run(0.5f);
        float predjeno = lopta.transform.position.z;
        Assert.InRange(predjeno, 0.1f, 1.5f);
        // The expected angle is one full turn per π units rolled, the circumference for diameter
        // 1: 0.5 units gives 0.5/π·360 ≈ 57.3 degrees.
        Assert.Equal(predjeno / Mathf.PI * 360, Quaternion.Angle(Quaternion.identity, lopta.transform.rotation), 1);
        var vrh = lopta.transform.rotation * Vector3.up;
        // Rolling toward +z tips the top forward, with no sideways tilt.
        Assert.True(vrh.z > 0);
        Assert.Equal(0, vrh.x, 4);
    }

    [Fact]
    public void ResizeScalesToTheScreenWidth()
    {
        Screen.width = 640;
        var slika = new GameObject("slika");
        var tekstura = slika.AddComponent<GUITexture>();
        tekstura.texture = (Texture)Resources.Load("btn_history");
        tekstura.pixelInset = new Rect(10, 20, 100, 50);
        slika.AddComponent<resize>();
        var natpis = new GameObject("natpis");
        var tekst = natpis.AddComponent<GUIText>();
        tekst.pixelOffset = new Vector2(10, 20);
        tekst.fontSize = 20;
        natpis.AddComponent<resize2>();
        Engine.Frame();
        // At 640 pixels wide each number is halved: inset (10,20,100,50) becomes (5,10,50,25), and
        // offset (10,20) with font 20 becomes (5,10) with 10.
        Assert.Equal(new Rect(5, 10, 50, 25), tekstura.pixelInset);
        Assert.Equal((5f, 10f, 10), (tekst.pixelOffset.x, tekst.pixelOffset.y, tekst.fontSize));
    }
}
