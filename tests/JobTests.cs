/*
 * Drives the example's scene through whole game situations and checks the state that the scripts
 * leave behind. Each test starts from a new Scene, whose constructor clears the static engine, so
 * the tests must run one at a time. Distance is measured in frames: the tests expect the flame to
 * move 0.2 a frame, which WalkTo relies on, and time advances 0.02 a frame, so 50 frames make one
 * second.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of shared/jobs.md, then the rules that the jobs rest on, all through the
/// example's scene.</summary>
public class JobTests
{
    /// <summary>
    /// Presses Play and runs one frame, in which the intro events fire and the flame's scripts, now
    /// active, get both Awake and Start.
    /// </summary>
    private static Scene Played(params int[] flaggedCheckpoints)
    {
        var scene = new Scene(flaggedCheckpoints);
        scene.Play();
        scene.Run(1);
        return scene;
    }

    /// <summary>
    /// Holds D for the rounded distance divided by 0.2, so going from x 0 to 8.2 takes 41 frames; a
    /// target behind the flame gives a negative count, and then no frame runs.
    /// </summary>
    private static void WalkTo(Scene scene, float x) =>
        scene.Hold(KeyCode.D, (int)Math.Round((x - scene.Flame.transform.position.x) / 0.2f));

    /// <summary>
    /// Stops at 10 * tree - 1.8, which is 8.2 for tree 1 and lies 0.2 inside that tree's trigger,
    /// since the trigger overlaps only while the gap is under 2.
    /// </summary>
    private static void Burn(Scene scene, int tree)
    {
        WalkTo(scene, 10 * tree - 1.8f);
        scene.Hold(KeyCode.F);
    }

    private static string Shown(GameObject[] objects) => string.Join(",", objects.Where(o => o.activeSelf).Select(o => o.name));

    private static string Direction(Animator animator) => string.Join("+", new[] { "back", "front", "dx", "sx", "idle" }.Where(animator.GetBool));

    private static string Playing(Scene scene) => string.Join(",", scene.Camera.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));

    [Fact]
    public void Menu()
    {
        var scene = new Scene();
        Assert.False(scene.Container.activeSelf);
        scene.Run(1);
        var menu = scene.Menu.GetComponent<MenuHandler>();
        Assert.False(scene.Selector.activeSelf);
        // After the first frame the intro events are expected to have started the first two clips
        // and shown the three buttons.
        Assert.Equal("PlaneCrash,home runners_soundtrack COMPLETA", Playing(scene));
        Assert.Equal("home runners_gameover", menu.gameOver.clip.name);
        Assert.True(menu.Menu.GetBool("EndTitle"));
        Assert.Equal("Play,Volume,Quit", Shown(new[] { menu.Play, menu.Volume, menu.Quit }));
        scene.Menu.SendMessage("DisableAnim");
        Assert.False(menu.Menu.enabled);
        scene.Menu.SendMessage("EnableAnim");
        Assert.True(menu.Menu.enabled);
        scene.Play();
        scene.Run(1);
        Assert.True(scene.Container.activeSelf);
    }

    [Fact]
    public void Move()
    {
        var scene = new Scene();
        scene.Play();
        var animator = scene.Flame.GetComponent<Animator>();
        // Two frames of F are expected to switch the animator off, and moving is expected to
        // switch it back on.
        scene.Hold(KeyCode.F, 2);
        Assert.False(animator.enabled);
        scene.Hold(KeyCode.D, 5);
        Assert.True(animator.enabled);
        Assert.Equal("dx", Direction(animator));
        // Up held together with A moves at full speed on both axes, so five frames take x from 1
        // back to 0 and y up to 1.
        Input.Hold(KeyCode.UpArrow);
        scene.Hold(KeyCode.A, 5);
        Input.Release(KeyCode.UpArrow);
        Assert.Equal("sx", Direction(animator));
        Assert.Equal(0f, scene.Flame.transform.position.x, 3);
        Assert.Equal(1f, scene.Flame.transform.position.y, 3);
        scene.Hold(KeyCode.S, 1);
        Assert.Equal("front", Direction(animator));
        scene.Run(1);
        Assert.Equal("idle", Direction(animator));
    }

    [Fact]
    public void HealthDrainsScalesBlinksAndDies()
    {
        var scene = Played();
        var sprite = scene.Flame.GetComponent<SpriteRenderer>();
        // Together with Played's frame this makes 250 frames, or five seconds, and health is
        // expected at half, so it drains 10 a second and would reach 0 at frame 500.
        scene.Run(249);
        Assert.Equal(50f, scene.Fiammella.Health, 2);
        Assert.Equal(0.65f, scene.Flame.transform.localScale.x, 2);
        scene.Run(199);
        Assert.Equal(1f, sprite.color.g);
        scene.Run(2);
        // The colour is expected to change between frames 450 and 452, and death is expected to be
        // set by frame 511.
        Assert.Equal(0.6f, sprite.color.g);
        Assert.False(scene.Flame.GetComponent<Animator>().GetBool("death"));
        scene.Run(60);
        Assert.True(scene.Flame.GetComponent<Animator>().enabled);
        Assert.True(scene.Flame.GetComponent<Animator>().GetBool("death"));
    }

    [Fact]
    public void TrailKeepsTheLastThree()
    {
        var scene = Played();
        for (int i = 0; i < 4; i++)
        {
            scene.Hold(KeyCode.Space);
            scene.Hold(KeyCode.W, 5);
        }
        var trails = Engine.Objects.Where(o => o.name == "Trail(Clone)");
        Assert.Equal(new[] { 1.0, 2.0, 3.0 }, trails.Select(t => Math.Round(t.transform.position.y, 2)));
        // Played's frame plus four rounds of six frames make 25 frames of drain at 0.2 each, and
        // each of the four trails costs 0.05, which leaves 94.8.
        Assert.Equal(100f - 25 * 0.2f - 4 * 0.05f, scene.Fiammella.Health, 2);
    }

    [Fact]
    public void BurnATree()
    {
        var scene = Played();
        Burn(scene, 1);
        Assert.True(scene.Trees[0].GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.True(scene.Trees[0].GetComponentInChildren<Animation>().isPlaying);
        Assert.InRange(scene.Fiammella.Health, 99.8f, 100f);
        Assert.Equal("gate2", Shown(scene.Gates));
    }

    [Fact]
    public void FOutsideTheTriggerOrASecondFCountsNothing()
    {
        var scene = Played();
        WalkTo(scene, 8.2f);
        // Ten frames back leave the flame at x 6.2, outside the trigger, so pressing F there must
        // not burn tree 1.
        scene.Hold(KeyCode.A, 10);
        scene.Hold(KeyCode.F);
        Assert.Equal("gate1", Shown(scene.Gates));
        Assert.False(scene.Trees[0].GetComponentInChildren<ParticleSystem>().isPlaying);
        Burn(scene, 1);
        scene.Hold(KeyCode.F);
        Assert.Equal("gate2", Shown(scene.Gates));
    }

    [Fact]
    public void GatesOpenInOrderAndTheThirdShakesTheCamera()
    {
        var scene = Played();
        Burn(scene, 1);
        Burn(scene, 2);
        Assert.Equal("gate3", Shown(scene.Gates));
        Assert.False(scene.Camera.GetComponent<CameraShake>().enabled);
        Burn(scene, 3);
        Assert.Equal("", Shown(scene.Gates));
        Assert.True(scene.Camera.GetComponent<CameraShake>().enabled);
        scene.Run(100);
        var camera = scene.Camera.transform;
        var before = camera.position;
        scene.Run(1);
        Assert.NotEqual(before, camera.position);
        // The flame stands at x 28.2 after the third burn, and after 100 frames the camera is
        // expected near it, within the 0.2 shake plus some margin.
        Assert.InRange(camera.position.x, 28.2f - 0.3f, 28.2f + 0.3f);
        Assert.InRange(camera.position.y, -0.3f, 0.3f);
    }

    [Fact]
    public void DeathOnCollision()
    {
        var scene = Played();
        // At 0.2 a frame, 16 frames down bring the flame to y -3.2, which overlaps the obstacle at
        // -4 long before health could fall below 90.
        scene.Hold(KeyCode.S, 16);
        var animator = scene.Flame.GetComponent<Animator>();
        Assert.True(animator.enabled);
        Assert.True(animator.GetBool("death"));
        Assert.True(scene.Fiammella.Health > 90f);
    }

    [Fact]
    public void GameOver()
    {
        var scene = Played();
        scene.Hold(KeyCode.S, 16);
        var strength = scene.Canvas.GetComponent<Animator>();
        Assert.False(scene.Flame.GetComponent<SpriteRenderer>().enabled);
        Assert.True(scene.Canvas.activeSelf);
        Assert.Equal(1f, strength.GetFloat("Strength"));
        Assert.Equal("home runners_gameover", Playing(scene));
        Assert.False(scene.Container.GetComponent<ParticleSystem>().isPlaying);
        var animation = scene.Objects["GameManagerAnimation"];
        // Pause is expected to take Strength to 0 within 140 frames and back to 1 twenty frames
        // later; Rewind sets it to -1 at once.
        animation.SendMessage("Pause");
        scene.Run(140);
        Assert.Equal(0f, strength.GetFloat("Strength"));
        scene.Run(20);
        Assert.Equal(1f, strength.GetFloat("Strength"));
        animation.SendMessage("Rewind");
        Assert.Equal(-1f, strength.GetFloat("Strength"));
    }

    [Fact]
    public void Reset()
    {
        var scene = Played();
        scene.Hold(KeyCode.S, 16);
        scene.Hold(KeyCode.Return);
        var animator = scene.Flame.GetComponent<Animator>();
        Assert.Equal(new Vector3(0, 0, 0), scene.Flame.transform.position);
        Assert.InRange(scene.Fiammella.Health, 99.8f, 100f);
        Assert.True(scene.Flame.GetComponent<SpriteRenderer>().enabled);
        Assert.True(animator.GetBool("revive"));
        Assert.False(animator.GetBool("death"));
        Assert.False(scene.Canvas.activeSelf);
    }

    [Fact]
    public void EnterBeforeEnableResetDoesNothing()
    {
        var scene = Played();
        scene.Hold(KeyCode.D, 5);
        scene.Hold(KeyCode.Return);
        // Return is ignored here because no death has sent EnableReset, so the flame keeps the x
        // of 1 that it walked to.
        Assert.Equal(1f, scene.Flame.transform.position.x, 3);
    }

    [Fact]
    public void Quit()
    {
        var scene = Played();
        scene.Controller.gameObject.SendMessage("QuitApplication");
        Assert.True(Application.quitting);
        scene = Played();
        Assert.False(Application.quitting);
        scene.Hold(KeyCode.Escape);
        Assert.True(Application.quitting);
    }

    [Fact]
    public void CameraFollow()
    {
        var scene = Played();
        scene.Hold(KeyCode.D, 10);
        float before = scene.Camera.transform.position.x;
        scene.Run(1);
        // The flame is at x 2 after ten frames, and the camera is expected to close an eighth of
        // its remaining distance each frame.
        Assert.Equal(before + 0.125f * (2f - before), scene.Camera.transform.position.x, 3);
        Assert.Equal(new Vector3(2, 0, -1).ToString(), scene.Light.transform.position.ToString());
    }

    [Fact]
    public void Bonfire()
    {
        var scene = Played();
        // 196 frames take the flame to about x 39.2, inside the bonfire's 1 by 1 trigger, which
        // overlaps once x passes 39.
        scene.Hold(KeyCode.D, 196);
        Assert.Equal("BonfireAnimation", Shown(new[] { scene.Fire, scene.Flame, scene.AnimationObject }));
        scene.Run(1);
        Assert.False(scene.Camera.GetComponent<ControlCamera>().enabled);
        Assert.True(scene.Camera.GetComponent<Camera>().orthographicSize > 5f);
        scene.Run(400);
        Assert.Equal(20f, scene.Camera.GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void CheckpointZoom()
    {
        var scene = Played(1);
        var camera = scene.Camera.GetComponent<Camera>();
        scene.Hold(KeyCode.A, 10);
        Assert.True(scene.Camera.GetComponent<ControlCamera>().EnableFollow);
        // With checkpoint 1's flag set, moving left is expected to zoom out to 5.36 in ten frames,
        // and moving right to zoom back in.
        Assert.Equal(5.36f, camera.orthographicSize, 3);
        scene.Hold(KeyCode.D, 11);
        Assert.Equal(5f, camera.orthographicSize, 3);
        WalkTo(scene, 4f);
        Assert.False(scene.Camera.GetComponent<ControlCamera>().EnableFollow);
        Assert.Equal(-1f, scene.Camera.transform.position.z);
    }

    [Fact]
    public void CheckpointTwoSwapsTheZoomKeys()
    {
        var scene = Played(2);
        var camera = scene.Camera.GetComponent<Camera>();
        scene.Hold(KeyCode.D, 10);
        // With the second flag set the keys swap: D zooms out and A zooms back in.
        Assert.Equal(5.36f, camera.orthographicSize, 3);
        scene.Hold(KeyCode.A, 11);
        Assert.Equal(5f, camera.orthographicSize, 3);
    }

    [Fact]
    public void HUDHidesAfterTenSeconds()
    {
        var scene = new Scene();
        // Ten seconds make 500 frames at 0.02 each, so the HUD must still show at frame 495 and be
        // gone by frame 505.
        scene.Run(495);
        Assert.True(scene.HUD.activeSelf);
        scene.Run(10);
        Assert.False(scene.HUD.activeSelf);
    }

    [Fact]
    public void ASourceWithAnotherClipNameIsIgnored()
    {
        var scene = new Scene();
        // An extra source on the camera with an unknown clip name must not take any of the three
        // menu slots or start playing.
        scene.Camera.AddComponent<AudioSource>().clip = new AudioClip { name = "Wind" };
        scene.Run(1);
        var menu = scene.Menu.GetComponent<MenuHandler>();
        Assert.Equal("PlaneCrash,home runners_soundtrack COMPLETA,home runners_gameover",
            string.Join(",", new[] { menu.planeCrashing, menu.soundtrack, menu.gameOver }.Select(s => s.clip.name)));
        Assert.Equal("PlaneCrash,home runners_soundtrack COMPLETA", Playing(scene));
    }
}
