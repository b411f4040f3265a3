/*
 * Runs xUnit tests that build small scenes with Make, play 1/60 s frames through Play with keys
 * held, and check what the scripts leave behind. World, input and time are static, so the
 * constructor resets them before each test and the assembly attribute keeps tests from
 * overlapping.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's world is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Matches the stub's layer for "Ground"; masks use 1 &lt;&lt; Ground, which is 256.
    /// </summary>
    const int Ground = 8;

    /// <summary>
    /// xUnit makes a new instance per test, so every test starts from an empty, reset world.
    /// </summary>
    public JobTests() => Engine.Clear();

    static GameObject Make(Vector3 position, Vector3? box = null, int layer = 0)
    {
        var o = new GameObject("object") { layer = layer };
        o.transform.position = position;
        if (box != null) o.AddComponent<BoxCollider>().size = box.Value;
        return o;
    }

    /// <summary>
    /// Keys stay held for every frame, so GetKeyDown fires only in the first; releasing lets the
    /// same key in the next call count as a new press.
    /// </summary>
    static void Play(int frames, params KeyCode[] keys)
    {
        Array.ForEach(keys, Input.Press);
        for (int i = 0; i < frames; i++) Engine.Frame(1f / 60);
        Array.ForEach(keys, Input.Release);
    }

    static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < within, $"expected {expected}, got {actual}");

    [Theory]
    [InlineData(3f, 3f)]
    [InlineData(null, 5f)]
    [InlineData(0.3f, 0.5f)]
    public void CameraCollision_PulledInToWallHit(float? wallDistance, float expected)
    {
        // The wall is 1 thick and centred half a unit past the distance, so its near face is at z
        // = -distance; for 3 it spans -4 to -3. Without a wall the camera is expected at -5.
        if (wallDistance != null) Make(new Vector3(0, 0, -wallDistance.Value - 0.5f), new Vector3(4, 4, 1), Ground);
        var target = Make(Vector3.zero);
        var camera = Make(new Vector3(0, 0, -10)).AddComponent<CameraCollision>();
        camera.target = target.transform;
        camera.collisionMask = 1 << Ground;
        Play(1);
        Near(new Vector3(0, 0, -expected), camera.transform.position);
        Near(Vector3.forward, camera.transform.forward);
    }

    [Fact]
    public void CameraFollow_EasesToOffsetAndFacesTarget()
    {
        var target = Make(new Vector3(1, 0, 1));
        var camera = Make(new Vector3(10, 10, 10)).AddComponent<CameraFollow>();
        camera.target = target.transform;
        // Target plus (0, 2, -5); the test only needs the distance halved within 10 frames, not
        // reached.
        Vector3 goal = new Vector3(1, 2, -4);
        float before = Vector3.Distance(goal, camera.transform.position);
        Play(10);
        Assert.True(Vector3.Distance(goal, camera.transform.position) < before / 2);
        Near((target.transform.position - camera.transform.position).normalized, camera.transform.forward);
    }

    [Fact]
    public void FollowAbove_ClosesInAboveTarget()
    {
        var target = Make(new Vector3(1, 1, 1));
        var drone = Make(new Vector3(5, 0, 0)).AddComponent<FollowAbove>();
        drone.target = target.transform;
        Play(120);
        Near(new Vector3(1, 6, 1), drone.transform.position);
    }

    static HomingObject Homing(Vector3 targetPosition)
    {
        var homing = Make(Vector3.zero).AddComponent<HomingObject>();
        homing.target = Make(targetPosition).transform;
        return homing;
    }

    [Fact]
    public void HomingObject_WaitsWhileLookingThenReachesTarget()
    {
        var homing = Homing(new Vector3(3, 0, 4));
        // Target 5 away at (3, 0, 4): after 50 frames the object is expected unmoved but turned
        // toward +x.
        Play(50);
        Near(Vector3.zero, homing.transform.position);
        Assert.True(homing.transform.forward.x > 0.1f);
        Play(80);
        Near(homing.target.position, homing.transform.position, homing.stopDistance);
    }

    [Fact]
    public void HomingObject_OnceStoppedIgnoresMovedTarget()
    {
        var homing = Homing(new Vector3(0.05f, 0, 0));
        Play(70);
        Vector3 stoppedAt = homing.transform.position;
        // Well past the 0.05 start; the object is expected to stay within 0.0001 of where it
        // stopped.
        homing.target.position = new Vector3(5, 0, 0);
        Play(60);
        Near(stoppedAt, homing.transform.position, 0.0001f);
    }

    OrbitMovement Orbiter()
    {
        var center = Make(new Vector3(1, 0.5f, 1));
        // Two units along +x from the centre; a quarter turn is expected to end two units along
        // +z, at (1, 0.5, 3).
        var orbiter = Make(new Vector3(3, 0.5f, 1)).AddComponent<OrbitMovement>();
        orbiter.centerObject = center.transform;
        orbiter.orbitSpeed = 90;
        return orbiter;
    }

    [Fact]
    public void OrbitMovement_KTurnsQuarterCounterClockwise()
    {
        var orbiter = Orbiter();
        Play(1, KeyCode.K);
        Play(70);
        Near(new Vector3(1, 0.5f, 3), orbiter.transform.position);
    }

    [Fact]
    public void OrbitMovement_IgnoresKeysWhileTurning()
    {
        var orbiter = Orbiter();
        Play(1, KeyCode.K);
        Play(10);
        Play(1, KeyCode.L);
        Play(70);
        Near(new Vector3(1, 0.5f, 3), orbiter.transform.position);
    }

    [Fact]
    public void OrbitMovement_WithoutCenterLogsErrorAndDisables()
    {
        var orbiter = Make(Vector3.zero).AddComponent<OrbitMovement>();
        var error = new StringWriter();
        // Debug.LogError writes to Console.Error, so it is captured here and restored in finally
        // even if Play throws.
        TextWriter standardError = Console.Error;
        Console.SetError(error);
        try
        {
            Play(1, KeyCode.K);
        }
        finally
        {
            Console.SetError(standardError);
        }
        Assert.NotEmpty(error.ToString());
        Assert.False(orbiter.enabled);
    }

    [Fact]
    public void PlayerMovement_WMovesAlongFlattenedCameraForward()
    {
        var camera = Make(new Vector3(-5, 5, -5));
        camera.transform.LookAt(Make(Vector3.zero).transform);
        var walker = Make(Vector3.zero).AddComponent<PlayerMovement>();
        walker.cameraTransform = camera.transform;
        Play(60, KeyCode.W);
        // From (-5, 5, -5) looking at the origin, the forward flattened onto XZ is (1, 0, 1)/√2;
        // 60 frames of W are expected to cover 5 units along it.
        Near(new Vector3(1, 0, 1).normalized * 5, walker.transform.position);
    }

    [Theory]
    [InlineData(Ground, 1.4f, 2f)]
    [InlineData(0, 9f, 11f)]
    public void PlayerMovement1_StopsShortOfGroundLayerWall(int wallLayer, float minX, float maxX)
    {
        // The wall spans x 2.5 to 3.5. On layer 0 the ground filter skips it, and since 2D bodies
        // here ignore boxes, the player is expected to run on to 9 to 11.
        Make(new Vector3(3, 0, 0), new Vector3(1, 1, 1), wallLayer);
        var player = Make(Vector3.zero, new Vector3(1, 1, 1));
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerMovement1>().groundLayer = 1 << Ground;
        Play(120, KeyCode.RightArrow);
        Assert.InRange(player.transform.position.x, minX, maxX);
    }

    static Transform Jumper()
    {
        Make(new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20), Ground).tag = "Ground";
        var player = Make(new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1));
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerScript>();
        // Two frames run Start and let the physics step record the contact with the ground before
        // any key.
        Play(2);
        return player.transform;
    }

    [Fact]
    public void PlayerScript_JumpsAgainAfterLanding()
    {
        var player = Jumper();
        Play(1, KeyCode.Space);
        Play(10);
        Assert.True(player.position.y > 1);
        Play(120);
        Assert.Equal(0.5f, player.position.y, 2);
        Play(1, KeyCode.Space);
        Play(10);
        Assert.True(player.position.y > 1);
    }

    [Fact]
    public void PlayerScript_SpaceInMidAirDoesNothing()
    {
        var player = Jumper();
        Play(1, KeyCode.Space);
        Play(10);
        Play(1, KeyCode.Space);
        float highest = 0;
        for (int i = 0; i < 120; i++)
        {
            Play(1);
            highest = Math.Max(highest, player.position.y);
        }
        Assert.InRange(highest, 1.5f, 2f);
    }

    [Theory]
    [InlineData(0.15f, 0.1f)]
    [InlineData(0.5f, 0.5f)]
    public void PreventPassingGround_EasesToJustAboveNearGround(float startY, float expectedY)
    {
        // Ground top at y 0: a guard starting at 0.15 is expected to end at 0.1, one at 0.5 to
        // stay put.
        Make(new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20), Ground);
        var guard = Make(new Vector3(0, startY, 0)).AddComponent<PreventPassingGround>();
        guard.groundLayer = 1 << Ground;
        Play(120);
        Near(new Vector3(0, expectedY, 0), guard.transform.position);
    }

    [Theory]
    [InlineData(false, 4.5f)]
    [InlineData(true, 0.5f)]
    public void SmoothYAxisMover_TwoOPressesRaiseUnlessOnGround(bool onGround, float expectedY)
    {
        if (onGround) Make(new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20), Ground);
        var lift = Make(new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1));
        lift.AddComponent<Rigidbody>().useGravity = false;
        lift.AddComponent<SmoothYAxisMover>().moveAmount = 2;
        // One frame first so Start runs before the first O; the two taps on separate frames each
        // count as a press.
        Play(1);
        Play(1, KeyCode.O);
        Play(1, KeyCode.O);
        Play(300);
        // Without ground two raises of 2 are expected to take it from 0.5 to 4.5.
        Assert.Equal(expectedY, lift.transform.position.y, 2);
    }

    [Theory]
    [InlineData(3, 1)]
    [InlineData(1, 0)]
    public void SpaceToNextScene_LoadsNextSceneIfAny(int scenes, int expected)
    {
        SceneManager.sceneCountInBuildSettings = scenes;
        Make(Vector3.zero).AddComponent<SpaceToNextScene>();
        Play(1, KeyCode.Space);
        Assert.Equal(expected, SceneManager.GetActiveScene().buildIndex);
    }
}
