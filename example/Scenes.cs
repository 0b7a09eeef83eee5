// The scenes that the engine would load from scene files, built in code and registered with the
// stand-in engine: the menu and the five levels. Stations stand in a row at the kitchen's edge,
// 3 apart and outside the rats' wander box; textures are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, keeps the name-to-object table that Find reads, and runs
/// runs of frames for the host; the table and Props hold only the scene built last.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Equal to the engine's physics step, so each frame of this length runs exactly one
    /// FixedUpdate.
    /// </summary>
    public const float FrameLength = 0.02f;
    /// <summary>
    /// The order here places the stations, since Place spaces them 3 apart by their index.
    /// </summary>
    public static readonly string[] Stations = { "trashCan", "orderWindow", "blenderLeft", "blenderRight", "stoveUp", "stoveDown", "cuttingBoard", "fridge", "soupStove", "sink", "souffleCounter", "oven" };
    /// <summary>
    /// Props named here start shown; every other prop starts hidden.
    /// </summary>
    private static readonly string[] ShownAtStart = { "emptyPot", "souffleBoard", "leftSouffleCup", "rightSouffleCup" };
    private static readonly string[] Dishes = { "wine", "steak", "sushi", "sorbet", "soup", "souffle" };
    /// <summary>
    /// Entry n - 1 adds the manager of level n to the chef; the count of entries sets how many
    /// levels Register adds.
    /// </summary>
    private static readonly Func<GameObject, MonoBehaviour>[] Managers =
    {
        chef => chef.AddComponent<InteractionManager>(),
        chef => chef.AddComponent<InteractionManager_Level2>(),
        chef => chef.AddComponent<InteractionManager_Level3>(),
        chef => chef.AddComponent<InteractionManager_Level4>(),
        chef => chef.AddComponent<InteractionManager_Level5>(),
    };
    /// <summary>
    /// Cleared whenever a scene is built; a name made twice keeps only the later object.
    /// </summary>
    private static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    /// <summary>
    /// The interaction manager's objects that are not stations: held items, checkmarks, pots ...
    /// </summary>
    public static readonly List<GameObject> Props = new List<GameObject>();

    public static void Register()
    {
        Engine.AddScene("Menu", BuildMenu);
        for (int level = 1; level <= Managers.Length; level++)
        {
            // A copy per pass: the lambdas would otherwise share the loop variable and every level
            // would build with its final value, 6.
            int number = level;
            Engine.AddScene("Level" + number, () => BuildLevel(number));
        }
    }

    public static GameObject Find(string name)
    {
        return named.TryGetValue(name, out GameObject found) ? found : null;
    }

    public static Vector3 Place(string station)
    {
        // x is 3 × index - 16.5, so trashCan (0) stands at -16.5 and oven (11) at 16.5, all on z =
        // -9; a name not in Stations gets index -1 and x = -19.5.
        return new Vector3(3f * Array.IndexOf(Stations, station) - 16.5f, 0, -9);
    }

    public static void Run(float seconds, float frameLength = FrameLength)
    {
        // The frame count is the rounded ratio, so 1 second at 0.02 runs 50 frames; zero or
        // negative seconds run none.
        for (int frame = (int)Math.Round(seconds / frameLength); frame > 0; frame--)
        {
            Engine.Frame(frameLength);
        }
    }

    private static GameObject Make(string name, bool shown = true)
    {
        GameObject made = new GameObject(name);
        // The active state is set before any behaviour is added, so a hidden object's behaviours
        // do not Awake until it is shown.
        made.SetActive(shown);
        named[name] = made;
        return made;
    }

    private static T Add<T>(string name) where T : Component, new()
    {
        return Make(name).AddComponent<T>();
    }

    /// <summary>
    /// Fills a serialized field, as loading the scene file does.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        // Matches the field's exact name on the object's own type, public or not; a name that is
        // not found makes GetField give null and the call throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static void BuildMenu()
    {
        // Emptied first so Find and Props never give the last scene's destroyed objects.
        named.Clear();
        Props.Clear();
        // Hidden at the start; the open and close buttons share this one object.
        GameObject popup = Make("popup", false);
        GameObject buttons = Make("buttons");
        buttons.AddComponent<SceneManagerScript>();
        buttons.AddComponent<OpenPopUp>().popup = popup;
        buttons.AddComponent<ClosePopUp>().popup = popup;
        buttons.AddComponent<QuitGame>();
        Scrollable background = Add<Scrollable>("background");
        Set(background, "_img", background.gameObject.AddComponent<RawImage>());
        Set(background, "_x", 0.05f);
        Set(background, "_y", 0.02f);
        Add<Rotate>("spinner").rotateAmount = new Vector3(0, 45, 0);
    }

    private static void BuildLevel(int level)
    {
        named.Clear();
        Props.Clear();
        SwapIcon swapIcon = Add<SwapIcon>("ui");
        swapIcon.gameObject.tag = "UIscript";
        // Each dish gets a texture named after it, which is the name Print shows for a slot.
        swapIcon.icons = Dishes.Select(dish => new Texture { name = dish }).ToArray();
        // The slot count follows the length of _dishIcons; animators is filled at the same
        // indices, so it must be at least as long.
        for (int i = 0; i < swapIcon._dishIcons.Length; i++)
        {
            GameObject slot = Make("slot" + i);
            swapIcon._dishIcons[i] = slot.AddComponent<RawImage>();
            swapIcon.animators[i] = slot.AddComponent<Animator>();
            Healthbar healthbar = slot.AddComponent<Healthbar>();
            Set(healthbar, "_healthbar", slot.AddComponent<Image>());
            Set(healthbar, "ordernumber", i);
        }
        Timer timer = Add<Timer>("timer");
        Set(timer, "text", timer.gameObject.AddComponent<TextMeshProUGUI>());
        Money money = Add<Money>("money");
        Set(money, "text", money.gameObject.AddComponent<TextMeshProUGUI>());
        // Built hidden, so EndScreen does not Awake until the end screen is shown.
        GameObject endscreen = Make("endscreen", false);
        EndScreen endScreen = endscreen.AddComponent<EndScreen>();
        foreach (string field in new[] { "moneytxt", "failedorderstxt", "completeorderstxt" })
        {
            Set(endScreen, field, Add<TextMeshProUGUI>(field));
        }
        GameManager gameManager = Add<GameManager>("gameManager");
        gameManager.maxId = level;
        gameManager.endscreen = endscreen;
        gameManager.newCustomerSound = Add<AudioSource>("newCustomerSound");
        Add<SunScript>("sun");
        // The template rat is hidden so its own behaviours stay asleep; copies Instantiate makes
        // from it start shown.
        Add<RatSpawner>("ratSpawner").ratPrefab = Make("rat", false);
        Add<SceneManagerScript>("sceneManager");
        GameObject chef = Make("chef");
        chef.AddComponent<Rigidbody>();
        chef.AddComponent<ChefMovement>();
        // Levels count from 1 and the array from 0.
        MonoBehaviour manager = Managers[level - 1](chef);
        // Only public instance fields are filled: each AudioSource field gets a new object named
        // after the field, each GameObject field a station or prop of that name, and fields of
        // other types stay as they are.
        foreach (FieldInfo field in manager.GetType().GetFields())
        {
            if (field.FieldType == typeof(AudioSource))
            {
                field.SetValue(manager, Add<AudioSource>(field.Name));
            }
            else if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(manager, Prop(field.Name));
            }
        }
    }

    private static GameObject Prop(string name)
    {
        // A name that is not a station becomes a prop with no place or collider, listed in Props.
        if (!Stations.Contains(name))
        {
            GameObject prop = Make(name, ShownAtStart.Contains(name));
            Props.Add(prop);
            return prop;
        }
        GameObject station = Make(name);
        station.transform.position = Place(name);
        station.AddComponent<BoxCollider>();
        if (name.StartsWith("blender"))
        {
            station.AddComponent<MeshRenderer>();
        }
        Console.WriteLine($"{name} at ({station.transform.position.x}, {station.transform.position.z})");
        return station;
    }
}
