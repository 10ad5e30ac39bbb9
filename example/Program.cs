/*
 * Runs the scene as a text console: each line from standard input is split into words and turned
 * into a call on the scene, and each accepted command is followed by one line from State. State
 * reads the same top-level scene, so it shows whatever the last command did. The loop ends at end
 * of input or once a command has set Application.quitting.
 */
using System;
using System.Linq;
using UnityEngine;

// Does the engine's part: builds the scene, reads one command a line from standard input and runs
// the frames, then prints the state. Arguments: the checkpoints whose zoom flag is set (default 1).
var scene = new Scene(args.Length > 0 ? args.Select(int.Parse).ToArray() : new[] { 1 });
string line;
// Application.quitting is checked before each read, so a command that quits stops the loop before
// another line is taken.
while (!Application.quitting && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A bare key name leaves this at 1 and holds the key for one frame; "D 10" sets it to 10
    // through TryParse.
    int count = 1;
    if (words.Length == 0)
        continue;
    if (words[0] == "play")
        scene.Play();
    else if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out count))
        scene.Run(count);
    else if (words[0] == "send" && words.Length == 3 && scene.Objects.TryGetValue(words[1], out var target))
        target.SendMessage(words[2]);
    else if (Enum.TryParse(words[0], out KeyCode key) && (words.Length == 1 || int.TryParse(words[1], out count)))
        scene.Hold(key, count);
    else
    {
        Console.WriteLine("commands: KEY [N], wait N, send OBJECT METHOD, play");
        // An unknown or malformed command prints the usage and skips the state line.
        continue;
    }
    Console.WriteLine(State());
}

string State()
{
    var flame = scene.Flame.transform;
    var animator = scene.Flame.GetComponent<Animator>();
    var sprite = scene.Flame.GetComponent<SpriteRenderer>();
    var camera = scene.Camera.GetComponent<Camera>();
    var gameOver = scene.Canvas.GetComponent<Animator>();
    var menu = scene.Menu.GetComponent<Animator>();
    // Joins the animator's true flags with "+", such as "dx" or "death+revive"; it is empty when
    // none is set and "off" while the animator is disabled.
    string anim = animator.enabled ? string.Join("+", new[] { "back", "front", "dx", "sx", "idle", "death", "revive" }.Where(animator.GetBool)) : "off";
    string shown = string.Join(",", new[] { "Play", "Volume", "Quit", "Selector", "HUD", "GameOverCanvas", "Fire", "BonfireAnimation", "FiammellaContainer", "Fiammella" }
        .Where(name => scene.Objects[name].activeSelf));
    return $"flame {flame.position} health {scene.Fiammella.Health:F2} scale {flame.localScale.x:F3} anim {anim} sprite {(sprite.enabled ? "shown" : "hidden")} {sprite.color}"
        + $" particles {(scene.Container.GetComponent<ParticleSystem>().isPlaying ? "on" : "off")}"
        + $" | trails {Engine.Objects.Count(o => o.name == "Trail(Clone)")}"
        + $" | gates {string.Join(",", scene.Gates.Where(g => g.activeSelf).Select(g => g.name))}"
        + $" | burning {string.Join(",", scene.Trees.Where(t => t.GetComponentInChildren<Animation>().isPlaying).Select(t => t.name))}"
        + $" | camera {scene.Camera.transform.position} size {camera.orthographicSize:F2} shake {(scene.Camera.GetComponent<CameraShake>().enabled ? "on" : "off")}"
        + $" | playing {string.Join(",", scene.Camera.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name))}"
        + $" | menu EndTitle {menu.GetBool("EndTitle")} animator {(menu.enabled ? "on" : "off")}"
        + $" | shown {shown} | Strength {gameOver.GetFloat("Strength")} | reset {(scene.Controller.isResetEnabled ? "on" : "off")}";
}
