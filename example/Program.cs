// The start: does the engine's part for the game's scripts and no more. It loads a scene, runs
// fixed frames, turns typed commands into axes, key presses and button calls, and prints what the
// screen shows after each command.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Numbers typed in and printed use a dot as the decimal mark whatever the machine's locale, so
// "0.5" parses the same everywhere.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Menu");
// One frame runs before the first print, so the behaviours have had Start and a first Update.
Engine.Frame(Scenes.FrameLength);
Print();
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Each word that parses as a number goes into numbers in order and shows as N in shape, so
    // "move 1 0 2.5" gives shape "move N N N" and numbers [1, 0, 2.5]; commands are matched on
    // shape alone.
    float[] numbers = words.Where(word => float.TryParse(word, out _)).Select(word => float.Parse(word)).ToArray();
    string shape = string.Join(" ", words.Select(word => float.TryParse(word, out _) ? "N" : word));
    if (shape == "move N N N")
    {
        // The axes hold for the whole run and go back to 0 after it, so the chef stops between
        // commands; Run turns 2.5 seconds into 125 frames of 0.02.
        Engine.SetAxis("Horizontal", numbers[0]);
        Engine.SetAxis("Vertical", numbers[1]);
        Scenes.Run(numbers[2]);
        Engine.SetAxis("Horizontal", 0);
        Engine.SetAxis("Vertical", 0);
    }
    else if (shape == "space")
    {
        // A pressed key is down for the next frame only, so exactly one frame is run to let the
        // scripts see it.
        Engine.Press(KeyCode.Space);
        Engine.Frame(Scenes.FrameLength);
    }
    else if (shape == "wait N")
    {
        Scenes.Run(numbers[0]);
    }
    else if (words.Length == 2 && words[0] == "load")
    {
        // Matched on the words, not the shape, so a scene name that reads as a number still loads.
        Click<SceneManagerScript>(button => button.LoadScene(words[1]));
    }
    else if (shape == "open")
    {
        Click<OpenPopUp>(button => button.OpenPopup());
    }
    else if (shape == "close")
    {
        Click<ClosePopUp>(button => button.ClosePopup());
    }
    else if (shape == "quit")
    {
        Click<QuitGame>(button => button.Quitgame());
    }
    else
    {
        Console.WriteLine("usage: move X Z SECONDS | space | wait SECONDS | load SCENE | open | close | quit");
        continue;
    }
    // Once the game has asked to quit, nothing more is printed and the loop ends.
    if (!Engine.QuitRequested)
    {
        Print();
    }
}

// Acts on the first live, shown component of type T, then runs one frame, so what the button
// changes has been through a frame before the print.
static void Click<T>(Action<T> click) where T : Component
{
    T button = UnityEngine.Object.FindObjectOfType<T>();
    if (button == null)
    {
        Console.WriteLine("this scene has no such button");
        return;
    }
    click(button);
    Engine.Frame(Scenes.FrameLength);
}

static string Text(string name)
{
    return Scenes.Find(name).GetComponent<TextMeshProUGUI>().text;
}

static string Show(Vector3 v)
{
    return $"({v.x:0.00}, {v.y:0.00}, {v.z:0.00})";
}

static void Print()
{
    Console.WriteLine($"--- {Engine.SceneName}, time {Time.time:0.00}");
    if (Engine.SceneName == "Menu")
    {
        Rect uv = Scenes.Find("background").GetComponent<RawImage>().uvRect;
        Console.WriteLine($"popup {(Scenes.Find("popup").activeSelf ? "shown" : "hidden")}; background uvRect at ({uv.position.x:0.000}, {uv.position.y:0.000}) size ({uv.size.x:0.00}, {uv.size.y:0.00}); spinner at {Show(Scenes.Find("spinner").transform.localEulerAngles)}");
        return;
    }
    if (Scenes.Find("chef") == null)
    {
        return;
    }
    Console.WriteLine($"timer {Text("timer")}, money {Text("money")}");
    // Slots are read from slot0 upward until a name is not found, so the count follows the scene's
    // number of slots.
    for (int i = 0; Scenes.Find("slot" + i) != null; i++)
    {
        GameObject slot = Scenes.Find("slot" + i);
        // A slot with no texture or no trigger yet shows "-" in that place.
        Console.WriteLine($"order {i}: {slot.GetComponent<RawImage>().texture?.name ?? "-"}, {slot.GetComponent<Animator>().lastTrigger ?? "-"}, bar {slot.GetComponent<Image>().fillAmount:0.00}");
    }
    Transform chef = Scenes.Find("chef").transform;
    Console.WriteLine($"chef at {Show(chef.position)} facing {chef.localEulerAngles.y:0}");
    // Rats are the colliders within 1000 of the chef that carry a RatMovement; the nearest is null
    // when there are none, which leaves the suffix out.
    Collider[] rats = Physics.OverlapSphere(chef.position, 1000f).Where(c => c.GetComponent<RatMovement>() != null).ToArray();
    Collider nearest = rats.OrderBy(rat => Vector3.Distance(rat.transform.position, chef.position)).FirstOrDefault();
    Console.WriteLine($"rats {rats.Length}" + (nearest == null ? "" : ", nearest at " + Show(nearest.transform.position)));
    Console.WriteLine("shown: " + string.Join(", ", Scenes.Props.Where(prop => prop.activeSelf).Select(prop => prop.name)));
    if (Scenes.Find("endscreen").activeSelf)
    {
        Console.WriteLine($"end: {Text("moneytxt")} / {Text("failedorderstxt")} / {Text("completeorderstxt")}");
    }
    Console.WriteLine($"sun at {Scenes.Find("sun").transform.localEulerAngles.x:0.0} degrees");
}
