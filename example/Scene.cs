/*
 * Builds the game's objects in code, wires each script's fields to the others and then drives them
 * frame by frame. The constructor clears the static engine, creates every object through Add,
 * which also records it by name in Objects, and calls Engine.Load last. Run advances frames
 * through Engine.Frame and then sends the events that the scene's clips would send, with
 * introPlayed and dead making sure that each batch goes out once per occasion. Hold presses a key
 * around a call to Run.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scene, built in code as the engine would load it: every script of src/ with its
/// fields set, and the clip events that the scene's animations make. The flame starts at (0, 0); the
/// evil trees stand at x 10, 20 and 30 with gates 1-3 at x 15, 25 and 35, the bonfire at x 40, all on
/// y 0; the obstacle is at (0, -4).
/// </summary>
public class Scene
{
    /// <summary>
    /// Keyed by object name; Add overwrites an existing entry, so names must stay unique for
    /// Program's send command and State to reach the right object.
    /// </summary>
    public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

    public readonly GameObject Camera, Container, Flame, Canvas, Menu, Selector, HUD, Bonfire, Fire, AnimationObject, Light;
    public readonly GameObject[] Trees = new GameObject[3], Gates = new GameObject[3];
    public readonly FiammellaLogic Fiammella;
    public readonly GameController Controller;

    private bool introPlayed;
    /// <summary>
    /// The death flag as it was after the previous frame, so the death events go out only in the
    /// frame where it turns from false to true, and again if it goes false and then true.
    /// </summary>
    private bool dead;

    /// <summary>Builds the scene; flaggedCheckpoints (1-3) are the trees whose ZoomCamera flag is set.</summary>
    public Scene(params int[] flaggedCheckpoints)
    {
        // The engine's lists are static, so without this a second Scene, as in the tests, would
        // also drive the objects of the one before.
        Engine.Clear();

        Camera = Add("Main Camera", 0, 0, -10);
        Camera.AddComponent<Camera>();
        foreach (var clip in new[] { "PlaneCrash", "home runners_soundtrack COMPLETA", "home runners_gameover" })
            Camera.AddComponent<AudioSource>().clip = new AudioClip { name = clip };

        Container = Add("FiammellaContainer", 0, 0);
        Container.AddComponent<ParticleSystem>();
        Flame = Add("Fiammella", 0, 0, 0, Container);
        var flameAnimator = Flame.AddComponent<Animator>();
        Flame.AddComponent<SpriteRenderer>();
        Flame.AddComponent<Collider2D>();
        Flame.AddComponent<Movements>();
        Fiammella = Flame.AddComponent<FiammellaLogic>();
        Fiammella.Trail = Add("Trail", 0, -20);

        for (int i = 0; i < 3; i++)
        {
            // Each tree's 3 by 3 trigger and the flame's 1 by 1 box overlap while both gaps are
            // under 2, so for the tree at x 10 the flame must stand between 8 and 12.
            Trees[i] = Add("EvilTree" + (i + 1), 10 * (i + 1), 0);
            var trigger = Trees[i].AddComponent<Collider2D>();
            trigger.size = new Vector2(3, 3);
            trigger.isTrigger = true;
            Trees[i].AddComponent<EvilTreeManager>().fiammella = Fiammella;
            // The particles and the Animation sit on a child, so lookups from the tree go through
            // GetComponentInChildren, which skips inactive objects.
            var burning = Add("Burning" + (i + 1), 10 * (i + 1), 0, 0, Trees[i]);
            burning.AddComponent<ParticleSystem>();
            burning.AddComponent<Animation>();
            Gates[i] = Add("gate" + (i + 1), 10 * (i + 1) + 5, 0);
            Gates[i].SetActive(i == 0);
        }

        Canvas = Add("GameOverCanvas", 0, 0);
        var gameOver = Canvas.AddComponent<Animator>();
        Canvas.SetActive(false);
        Fiammella.GameOver = gameOver;
        var gameOverAnimation = Add("GameManagerAnimation", 0, 0).AddComponent<GameManagerAnimation>();
        gameOverAnimation.GameOver = gameOver;

        Controller = Add("GameController", 0, 0).AddComponent<GameController>();
        Controller.gate1 = Gates[0];
        Controller.gate2 = Gates[1];
        Controller.gate3 = Gates[2];
        Controller.canvasGameOver = Canvas;
        Controller.GameOverAnimation = gameOverAnimation;
        Controller.fiammella = Fiammella;

        // A solid 1 by 1 box, so touching it sends collision messages, not trigger messages; the
        // flame overlaps it once its y falls below -3.
        var obstacle = Add("Obstacle", 0, -4);
        obstacle.AddComponent<Collider2D>();
        obstacle.AddComponent<DeathOnCollision>().FiammettaAnimator = flameAnimator;

        Bonfire = Add("Bonfire", 40, 0);
        Bonfire.AddComponent<Collider2D>().isTrigger = true;
        Fire = Add("Fire", 40, 0, 0, Bonfire);
        AnimationObject = Add("BonfireAnimation", 40, 0);
        AnimationObject.SetActive(false);
        var bonfire = Bonfire.AddComponent<onBonfireEnter>();
        bonfire.bonfire = Fire;
        bonfire.animationGO = AnimationObject;
        bonfire.fiammella = Flame;

        var follow = Camera.AddComponent<ControlCamera>();
        follow.Target = Flame;
        follow.Offset = new Vector3(0, 0, -10);
        var zoom = Camera.AddComponent<ZoomCamera>();
        zoom.Checkpoint1 = Trees[0];
        zoom.Checkpoint2 = Trees[1];
        zoom.Checkpoint3 = Trees[2];
        zoom.target = Bonfire;
        zoom.fiammella = Flame;
        zoom.Bonfire = Bonfire;
        // A flag is set when its number appears among the arguments: Scene(1, 3) sets the first
        // and third, Scene() sets none, and numbers outside 1-3 set nothing.
        zoom.FirstTriggerCheckpoint = System.Array.IndexOf(flaggedCheckpoints, 1) >= 0;
        zoom.SecondTriggerCheckpoint = System.Array.IndexOf(flaggedCheckpoints, 2) >= 0;
        zoom.ThirdTriggerCheckpoint = System.Array.IndexOf(flaggedCheckpoints, 3) >= 0;
        Camera.AddComponent<CameraShake>();
        Camera.AddComponent<CameraMenuAnimation>().fiammellaContainer = Container;

        Menu = Add("Menu", 0, 0);
        var menu = Menu.AddComponent<MenuHandler>();
        menu.Camera = Camera;
        menu.Menu = Menu.AddComponent<Animator>();
        menu.Play = Add("Play", 0, 1, 0, Menu);
        menu.Volume = Add("Volume", 0, 0, 0, Menu);
        menu.Quit = Add("Quit", 0, -1, 0, Menu);
        foreach (var button in new[] { menu.Play, menu.Volume, menu.Quit })
            button.SetActive(false);
        Fiammella.mh = menu;
        Menu.AddComponent<AudioManager>().Camera = Camera;
        Selector = Add("Selector", -1, 1, 0, Menu);
        Menu.AddComponent<DeactivateSelector>().selector = Selector;

        HUD = Add("HUD", 0, 0);
        HUD.AddComponent<HUDTimer>();
        Light = Add("Light", 0, 0, -1);
        Light.AddComponent<FollowFiammella>().Fiammella = Flame;
        // Comes last so that every Awake sees its fields already set; a script on an object that
        // is inactive at this point gets Awake from the first Frame that finds it active.
        Engine.Load();
    }

    /// <summary>
    /// The parent is set before the position, so the world position given is turned into a local
    /// one: Fire, placed at x 40 under Bonfire at x 40, gets local x 0.
    /// </summary>
    private GameObject Add(string name, float x, float y, float z = 0, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = new Vector3(x, y, z);
        Objects[name] = gameObject;
        return gameObject;
    }

    /// <summary>The menu's Play button.</summary>
    public void Play() => Container.SetActive(true);

    /// <summary>Runs frames, with the clip events that they bring about: the menu intro's after the
    /// first frame, and the flame's death clip's when its animator turns to death.</summary>
    public void Run(int frames)
    {
        for (int i = 0; i < frames && !Application.quitting; i++)
        {
            Engine.Frame();
            // Sent once per Scene, after the first frame, to every script on Menu in this order.
            if (!introPlayed)
            {
                introPlayed = true;
                foreach (var clipEvent in new[] { "PlayMusic", "PlayPlane", "NextAnim", "ActivateButtons" })
                    Menu.SendMessage(clipEvent);
            }
            bool death = Flame.GetComponent<Animator>().GetBool("death");
            if (death && !dead)
            {
                foreach (var clipEvent in new[] { "DisappearOnDeath", "ActiveGameOver", "StartGameOver" })
                    Flame.SendMessage(clipEvent);
                Controller.gameObject.SendMessage("EnableReset");
            }
            dead = death;
        }
    }

    /// <summary>Holds a key for that many frames, then lets it go.</summary>
    public void Hold(KeyCode key, int frames = 1)
    {
        // Input.Hold marks the key as just pressed only if it was not already held, so GetKeyDown
        // is true in the first of these frames alone; with 0 frames nothing runs, and the mark
        // lasts into the next frame.
        Input.Hold(key);
        Run(frames);
        Input.Release(key);
    }
}
