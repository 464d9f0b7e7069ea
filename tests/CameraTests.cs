/*
 * Drives the adventure camera through cutscene steps and checks where it comes to rest. Scene
 * builds a Slimaki location with a fixed orthographic camera, a follow target, one parallax plane
 * and a "Mucha" object. Steps and Step wrap step payloads into a single Utility cutscene 0, and
 * each test plays it with StoryScene.Run or EngineLoop.RunUntil before reading the camera's x and
 * orthographic size. The expected bounds follow a 16/9 screen, so at size s the centre can reach x
 * ±(10 + (5 − s)·16/9), and frame counts follow 60 frames a second.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>J20: the adventure camera follows, looks at, zooms and moves its parallax planes, driven by the camera cutscene steps.</summary>
public class CameraTests : EngineTest
{
    /// <summary>
    /// Set by the setup callback inside Scene, so they hold the objects of the most recently built
    /// scene and are read only after Scene returns.
    /// </summary>
    AdventureCamera camera;
    Transform violett;
    Transform plane;

    /// <summary>
    /// A location whose camera, as the scene holds it, is orthographic (size 5, sizes 3..5, centre
    /// bounds x -10..10 and y -2..2 at size 5), moves on every axis and follows "Violett" at the
    /// origin; one parallax plane travels x -2..2. "Mucha" stands at <paramref name="mucha"/>.
    /// </summary>
    SlimakiScene Scene(CutsceneFile file, Vector3 mucha, Action<AdventureCamera> configure = null)
    {
        // The callback runs during StoryScene.Start, which is why X already reads 0 right after
        // Scene returns; configure runs last, so it can overwrite any default set here.
        return StoryScene.Start<SlimakiScene>(Location.Slimaki, file, s =>
        {
            camera = s.adventureCamera;
            Camera cam = camera.GetComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 5;
            camera.cameraPlane = StoryScene.Make("CameraPlane").transform;
            // At size 5 the x bounds are the configured ±10; the Theory cases show them widening
            // by 16/9 for each unit the size drops below 5, with sizes outside 3..5 clamped first.
            camera.orthoConfig = new AdventureCamera.OrthoConfig { orthoXMin = -10, orthoXMax = 10, orthoYMin = -2, orthoYMax = 2, orthoSizeMin = 3, orthoSizeMax = 5 };
            camera.XAxisMovePossible = camera.YAxisMovePossible = camera.ZAxisMovePossible = true;
            violett = StoryScene.Make("Violett").transform;
            camera.followTarget = violett;
            plane = StoryScene.Make("Plane").transform;
            // The plane may only slide on x, within -2..2 at size 5; its position follows the
            // camera's x in proportion, as the first test's 2.4 shows.
            camera.moveablePlanes = new[] { new MoveableItem { obj = plane, XAxisMovePossible = true, xMin = -2, xMax = 2 } };
            // Mucha is the target named by path in the look, follow and zoom steps.
            StoryScene.Make("Mucha").transform.position = mucha;
            if (configure != null)
                configure(camera);
        });
    }

    /// <summary>
    /// Wraps the given steps into cutscene 0 in Utility mode, so nothing plays until a test calls
    /// PlayCutscene(0).
    /// </summary>
    static CutsceneFile Steps(params Action<GameBinaryWriter>[] steps)
    {
        return new CutsceneFile().Add(CutsceneFile.Root(0, "Camera", -1, AdventureCutsceneMode.Utility, steps));
    }

    static Action<GameBinaryWriter> Step(CutsceneType type, Action<GameBinaryWriter> payload)
    {
        // Every step from this helper has the Blocker flag and no id, so the tests differ only in
        // step type and payload.
        return CutsceneFile.Step(type, CutsceneFile.NoId, CutsceneFlags.Blocker, payload);
    }

    static Action<GameBinaryWriter> LookAt(string path, float zoom, float speed, bool wait, bool absolute = false)
    {
        // Payload order is path, zoom, speed, wait flag and absolute flag, written in the order
        // the step reads them.
        return Step(CutsceneType.CameraLookAt, w => { w.Write(path); w.Write(zoom); w.Write(speed); w.Write(wait); w.Write(absolute); });
    }

    /// <summary>
    /// X and Size read the live camera each time they are used, so an assert sees the state after
    /// the last Run.
    /// </summary>
    float X { get { return camera.transform.localPosition.x; } }
    float Size { get { return camera.GetComponent<Camera>().orthographicSize; } }

    [Fact]
    public void J20_CameraLookAtStepMovesAndZoomsTheCameraOntoItsTargetAndTheParallaxFollows()
    {
        // Mucha at x 12 lies beyond the size-5 bound of 10 but inside the size-3 bound of 10 +
        // 2·16/9 ≈ 13.556, so it is the zoom to 3 that lets the camera reach it.
        SlimakiScene scene = Scene(Steps(LookAt("Mucha", 3, 2, true)), new Vector3(12, 1, 0));
        Assert.Equal(0, X);

        // After 20 frames the look is still in progress; the further 60 frames give it time to
        // finish, and the step waits for the move.
        StoryScene.Run(() => scene.PlayCutscene(0), 20);
        Assert.True(CutsceneManager.Instance.IsPlaying);
        StoryScene.Run(() => { }, 60);

        Assert.False(CutsceneManager.Instance.IsPlaying);
        Assert.Equal(3, Size);
        // x 12 is reached exactly because it lies inside the ≈13.556 bound; the expected plane x
        // of 2.4 is 12 × 2.711 / 13.556, which equals 12 × 2 / 10.
        Assert.Equal(new Vector3(12, 1, 0), camera.transform.localPosition);
        // Bounds at size 3 are x ±(10 + 2·16/9); the plane's range widens by the same ratio.
        Assert.Equal(2.4f, plane.localPosition.x, 3);
    }

    [Theory]
    [InlineData(5f, 10f)]
    [InlineData(4f, 10f + 16f / 9f)]
    [InlineData(1f, 10f + 2 * 16f / 9f)]
    [InlineData(9f, 10f)]
    public void TheCameraFollowsItsTargetOnlyToTheBoundsOfItsClampedOrthographicSize(float size, float xMax)
    {
        // The payload is the target size and a flag: true here, false in the eased test below.
        SlimakiScene scene = Scene(Steps(Step(CutsceneType.SetCameraOrthoSize, w => { w.Write(size); w.Write(true); })), Vector3.zero);

        // Violett moves to x 30, far past every bound, so after 300 frames the camera rests on the
        // right-hand bound: size 4 gives 10 + 16/9 ≈ 11.778, size 1 clamps to 3 and gives ≈
        // 13.556, and size 9 clamps to 5 and gives 10.
        StoryScene.Run(() => { scene.PlayCutscene(0); violett.position = new Vector3(30, 0, 0); }, 300);

        Assert.Equal(Mathf.Clamp(size, 3, 5), Size);
        Assert.Equal(xMax, X, 3);
    }

    [Fact]
    public void AnEasedOrthographicSizeEasesWhileFollowingAndWidensTheBoundsWithIt()
    {
        SlimakiScene scene = Scene(Steps(Step(CutsceneType.SetCameraOrthoSize, w => { w.Write(3f); w.Write(false); })), Vector3.zero);

        StoryScene.Run(() => { scene.PlayCutscene(0); violett.position = new Vector3(30, 0, 0); }, 2);
        // After two frames the size has only begun to drop from 5 toward 3, so it lies between 4
        // and 4.99.
        Assert.InRange(Size, 4f, 4.99f);
        StoryScene.Run(() => { }, 300);

        Assert.Equal(3f, Size, 2);
        // Once the ease is done, the bound matches the instant size-3 case, ≈ 13.556.
        Assert.Equal(10f + 2 * 16f / 9f, X, 2);
    }

    [Fact]
    public void CameraFollowTargetStepWithNowSnapsOntoTheNewTargetAtOnce()
    {
        SlimakiScene scene = Scene(Steps(Step(CutsceneType.CameraFollowTarget, w => { w.Write("Mucha"); w.Write(3f); w.Write(true); w.Write(0f); })), new Vector3(-6, 1, 0));

        // One frame is enough: the camera already sits on Mucha at (-6, 1, 0) without any blend.
        StoryScene.Run(() => scene.PlayCutscene(0), 1);

        Assert.Equal(new Vector3(-6, 1, 0), camera.transform.localPosition);
    }

    /// <summary>
    /// The displacement moves the followed point and, in orthographic mode, adds its z to the size;
    /// an absolute look ignores both.
    /// </summary>
    [Theory]
    [InlineData(false, 7f, 3f)]
    [InlineData(true, 5f, 4f)]
    public void ADisplacementOffsetsTheLookTargetAndZoomUnlessTheLookIsAbsolute(bool absolute, float x, float size)
    {
        // Displacement (2, 0, −1) is set first. The look at Mucha (x 5, zoom 4) then ends at x 5 +
        // 2 = 7 with size 4 + (−1) = 3 when relative, and at x 5 with size 4 when absolute.
        SlimakiScene scene = Scene(Steps(
            Step(CutsceneType.SetCameraDisplacement, w => w.Write(new Vector3(2, 0, -1))),
            LookAt("Mucha", 4, 2, true, absolute)), new Vector3(5, 0, 0));

        StoryScene.Run(() => scene.PlayCutscene(0), 60);

        Assert.False(CutsceneManager.Instance.IsPlaying);
        Assert.Equal(x, X, 3);
        Assert.Equal(size, Size, 3);
    }

    [Fact]
    public void ALookAtWithAspectModEndsAtTheBoundsTheCameraThenKeeps()
    {
        // Mucha at x -30 lies beyond the left bound, so the look stops at the clamp rather than on
        // its target.
        SlimakiScene scene = Scene(Steps(LookAt("Mucha", 5, 2, true)), new Vector3(-30, 0, 0), c =>
        {
            // The mod only counts with UseAspectsMod on; together they widen the x bound.
            c.UseAspectsMod = true;
            c.AspectsMod = 0.25f;
        });

        StoryScene.Run(() => scene.PlayCutscene(0), 1);
        // RunUntil returns false if the cutscene is still playing after 120 frames, which fails
        // the assert.
        Assert.True(EngineLoop.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 120));

        // At size 5 the reference width 16/9 + 0.25 lets the centre reach -10 - 5·0.25.
        Assert.Equal(-11.25f, X, 3);
    }

    /// <summary>A perspective camera at depth -20..-10 whose X bounds are ±n for the aspect table n.</summary>
    static void Perspective(AdventureCamera c)
    {
        // With orthographic cleared, the camera uses perspConfig and the aspect tables instead of
        // orthoConfig.
        c.GetComponent<Camera>().orthographic = false;
        // The camera starts at the far limit -10, as the resolution test checks before anything
        // runs.
        c.perspConfig = new AdventureCamera.PerspConfig { Persp_ZMin = -20, Persp_ZMax = -10 };
        // Each table gives the same X bound at both depth limits, so the expected right-hand bound
        // is its n whatever the camera's depth.
        c.aspect_4_3 = new AdventureCamera.Aspect_4_3 { Persp_ZMin_XMin = -3, Persp_ZMin_XMax = 3, Persp_ZMax_XMin = -3, Persp_ZMax_XMax = 3 };
        c.aspect_3_2 = new AdventureCamera.Aspect_3_2 { Persp_ZMin_XMin = -4, Persp_ZMin_XMax = 4, Persp_ZMax_XMin = -4, Persp_ZMax_XMax = 4 };
        c.aspect_16_10 = new AdventureCamera.Aspect_16_10 { Persp_ZMin_XMin = -5, Persp_ZMin_XMax = 5, Persp_ZMax_XMin = -5, Persp_ZMax_XMax = 5 };
        c.aspect_16_9 = new AdventureCamera.Aspect_16_9 { Persp_ZMin_XMin = -6, Persp_ZMin_XMax = 6, Persp_ZMax_XMin = -6, Persp_ZMax_XMax = 6 };
        c.aspect_16_96 = new AdventureCamera.Aspect_16_96 { Persp_ZMin_XMin = -7, Persp_ZMin_XMax = 7, Persp_ZMax_XMin = -7, Persp_ZMax_XMax = 7 };
    }

    [Theory]
    [InlineData(4f / 3f, 3f)]
    [InlineData(1.5f, 4f)]
    [InlineData(1.6f, 5f)]
    [InlineData(1.78f, 6f)]
    [InlineData(1.7f, 7f)]
    public void AResolutionChangePicksTheNearestAspectTableForThePerspectiveBounds(float aspect, float xMax)
    {
        // An empty cutscene file, so only the follow logic moves the camera here.
        SlimakiScene scene = Scene(new CutsceneFile(), Vector3.zero, Perspective);
        Assert.Equal(-10f, camera.transform.localPosition.z);

        // The aspect is set on the Camera before OnResolutionChanged so the scene reads the new
        // ratio; the cases map 4/3, 1.5, 1.6, 1.78 and 1.7 to the tables with bounds 3, 4, 5, 6
        // and 7.
        camera.GetComponent<Camera>().aspect = aspect;
        StoryScene.Run(() => { scene.OnResolutionChanged(Screen.currentResolution, false); violett.position = new Vector3(30, 0, 0); }, 300);

        Assert.Equal(xMax, X, 3);
    }


    [Fact]
    public void CameraZoomStepsHoldTheCutsceneUntilTheCameraHasZoomedInAndBackOut()
    {
        // SetHero 0 comes first; CameraZoomIn then moves to depth -15 on Mucha at speed 2 and
        // waits, and CameraZoomOut goes back at speed 2 and waits.
        SlimakiScene scene = Scene(Steps(
            Step(CutsceneType.SetHero, w => w.Write(0)),
            Step(CutsceneType.CameraZoomIn, w => { w.Write("Mucha"); w.Write(-15f); w.Write(2f); w.Write(true); }),
            Step(CutsceneType.CameraZoomOut, w => { w.Write(2f); w.Write(true); })), new Vector3(4, 0, 0), c =>
        {
            Perspective(c);
            // The follow target is replaced by a hero at the origin, so without the zoom steps the
            // camera would stay at depth -10.
            c.followTarget = StoryHero.Add(Vector3.zero).transform;
        });
        // A local function read live, so each RunUntil condition sees the current depth.
        float z() => camera.transform.localPosition.z;

        // 30 frames is half of the one-second blend, so the depth lies strictly between the two
        // limits and IsZooming is set.
        StoryScene.Run(() => scene.PlayCutscene(0), 30);
        Assert.True(camera.IsZooming);
        Assert.InRange(z(), -14.99f, -10.01f);
        Assert.True(EngineLoop.RunUntil(() => z() <= -14.999f, 60));

        // Taken once the zoom-in has reached -15; the zoom-out and the end of the cutscene are
        // measured from this frame.
        int zoomOut = Time.frameCount;
        Assert.True(EngineLoop.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 120));
        // Speed 2 blends in one second, back to the far depth limit, and the step waits it out.
        Assert.InRange(Time.frameCount - zoomOut, 59, 62);
        Assert.Equal(-10f, z(), 3);
    }
}
