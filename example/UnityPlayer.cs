// The start: does the Unity player's part and no more. It builds each scene's objects in code and
// sets their public fields as the scene would, runs frames with the keys typed on standard input,
// and prints the state in place of the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnityPlayer
{
    public int scene;
    public List<GameObject> objects = new List<GameObject>();
    public GameObject player;
    public GameObject ocdBar;
    public GameObject hintImage;
    public GameObject mainCamera;
    public CharacterTriggerScript routine;
    private HashSet<GameObject> touching = new HashSet<GameObject>();

    static void Main()
    {
        new UnityPlayer().Run(Console.In, Console.Out);
    }

    public UnityPlayer()
    {
        // The engine's state is shared, so each player starts it afresh.
        Time.deltaTime = 1f / 60;
        Application.quitting = false;
        SceneManager.pendingScene = -1;
        Input.SetKeys(new KeyCode[0]);
        LoadScene(0);
    }

    GameObject Add(string name, bool active = true)
    {
        GameObject created = new GameObject(name);
        created.SetActive(active);
        objects.Add(created);
        return created;
    }

    // Awake goes to the scene's active objects, then Start, as Unity does.
    public void LoadScene(int index)
    {
        scene = index;
        objects.Clear();
        touching.Clear();
        if (index == 1)
        {
            BuildGame();
        }
        else
        {
            // Scenes 0, 2 and 3 are screens whose two buttons call MenuScript.
            Add("Menu").AddComponent<MenuScript>();
        }
        List<GameObject> loaded = objects.Where(o => o.activeSelf).ToList();
        loaded.ForEach(o => o.SendMessage("Awake"));
        loaded.ForEach(o => o.SendMessage("Start"));
    }

    void BuildGame()
    {
        player = Add("Player");
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        player.AddComponent<TopDownController>();
        player.AddComponent<StepSoundHelpScript>().walkSound = Add("walkSound").AddComponent<AudioSource>();
        routine = player.AddComponent<CharacterTriggerScript>();

        ocdBar = Add("OCDBar");
        ocdBar.AddComponent<Slider>();
        ocdBar.AddComponent<OcdBarColorChange>().Fill = Add("Fill").AddComponent<Image>();

        hintImage = Add("HintImage");
        hintImage.AddComponent<Image>();
        hintImage.AddComponent<HintImageScript>().imageTable =
            Enumerable.Range(0, 17).Select(i => new Sprite { name = "hint" + i }).ToArray();

        mainCamera = Add("Main Camera");
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraFollow2D>().target = player.transform;

        routine.hintImage = hintImage;
        routine.OCDBar = ocdBar;
        routine.doorCollide = Add("doorCollide");
        routine.doorCollide.AddComponent<Collider2D>();
        routine.DoorAnim = Add("Door").AddComponent<Animator>();
        routine.cloud = Add("cloud", false);
        routine.cof1 = Add("cof1", false);
        routine.cof2 = Add("cof2", false);
        routine.new1 = Add("new1", false);
        routine.new2 = Add("new2", false);
        foreach (var field in typeof(CharacterTriggerScript).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            field.SetValue(routine, Add(field.Name).AddComponent<AudioSource>());
        }
        // The meter's sound plays from the start, its volume following the meter.
        routine.ocdSound.Play();

        // The triggers lie in a row to the right of where the player starts, 3 units apart.
        routine.triggerArrays = Enumerable.Range(0, 17).Select(i =>
        {
            GameObject trigger = Add("trigger" + i, false);
            trigger.transform.position = new Vector3(3 + 3 * i, 0, 0);
            trigger.AddComponent<Collider2D>();
            trigger.AddComponent<TriggerScript>();
            return trigger;
        }).ToArray();
    }

    // The stand-in physics: a trigger's area is 2 units square about it and the player is a point;
    // coming into an active trigger's area, or leaving it, tells the player's scripts.
    void Physics()
    {
        Vector3 at = player.transform.position;
        foreach (GameObject trigger in objects.Where(o => o.GetComponent<TriggerScript>()))
        {
            Vector3 offset = trigger.transform.position - at;
            bool inside = trigger.activeSelf && Math.Abs(offset.x) < 1 && Math.Abs(offset.y) < 1;
            if (inside ? touching.Add(trigger) : touching.Remove(trigger))
            {
                player.SendMessage(inside ? "OnTriggerEnter2D" : "OnTriggerExit2D", trigger.GetComponent<Collider2D>());
            }
        }
    }

    // One frame of 1/60 s: the keys held and the button pressed, the physics, Update to every
    // active object, then the scene that LoadScene asked for.
    public void Frame(string button, params KeyCode[] keys)
    {
        Input.SetKeys(keys);
        if (button != null)
        {
            objects[0].SendMessage(button);
        }
        if (scene == 1)
        {
            Physics();
        }
        foreach (GameObject loaded in objects)
        {
            if (loaded.activeSelf)
            {
                loaded.SendMessage("Update");
            }
        }
        int next = SceneManager.pendingScene;
        SceneManager.pendingScene = -1;
        if (next >= 0)
        {
            LoadScene(next);
        }
    }

    // "N KEY..." holds those keys for N frames; "click StartButton" or "click QuitButton" presses
    // that button of a screen. Returns false for a line it can't read.
    public bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (scene != 1 && words.Length == 2 && words[0] == "click" && (words[1] == "StartButton" || words[1] == "QuitButton"))
        {
            Frame(words[1]);
            return true;
        }
        KeyCode[] keys = words.Skip(1).Where(Enum.GetNames<KeyCode>().Contains).Select(Enum.Parse<KeyCode>).ToArray();
        if (words.Length == 0 || !int.TryParse(words[0], out int frames) || keys.Length < words.Length - 1)
        {
            return false;
        }
        for (int i = 0; i < frames && !Application.quitting; i++)
        {
            Frame(null, keys);
        }
        return true;
    }

    public void Run(TextReader input, TextWriter output)
    {
        string line;
        while (!Application.quitting && (line = input.ReadLine()) != null)
        {
            output.WriteLine(Command(line) ? State()
                : $"can't read \"{line}\": type N KEY... (keys held for N frames), or click StartButton / QuitButton on a screen");
        }
    }

    public string State()
    {
        if (scene != 1)
        {
            return $"scene {scene} ({(scene == 0 ? "menu" : scene == 2 ? "loss" : "win")}): click StartButton or click QuitButton";
        }
        Dictionary<string, object> animation = player.GetComponent<Animator>().parameters;
        Slider slider = ocdBar.GetComponent<Slider>();
        Func<IEnumerable<GameObject>, string> names = list => string.Join(" ", list.Select(o => o.name));
        return FormattableString.Invariant($@"scene 1 (game)
  player {player.transform.position} Facing {animation["Facing"]} Moving {animation.GetValueOrDefault("Moving", false)} mirrored {player.transform.localScale.x < 0}
  camera {mainCamera.transform.position}
  meter {slider.value:F3} fill {ocdBar.GetComponent<OcdBarColorChange>().Fill.color}
  trigger {Array.FindIndex(routine.triggerArrays, t => t.activeSelf)} cloud {(routine.cloud.activeSelf ? "shown" : "hidden")} hint {hintImage.GetComponent<Image>().sprite.name}
  door collider {(routine.doorCollide.activeSelf ? "on" : "off")} door {routine.DoorAnim.lastTrigger ?? "never moved"}
  shown: {names(new[] { routine.cof1, routine.cof2, routine.new1, routine.new2 }.Where(o => o.activeSelf))}
  playing: {names(objects.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true))}; ocdSound volume {routine.ocdSound.volume:F3}");
    }
}
