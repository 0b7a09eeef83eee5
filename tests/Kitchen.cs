using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes through the stand-in's frame loop, as the start does.
/// </summary>
public static class Kitchen
{
    static Kitchen()
    {
        Scenes.Register();
    }

    public static GameObject Chef
    {
        get { return Scenes.Find("chef"); }
    }

    public static GameManager Game
    {
        get { return UnityEngine.Object.FindObjectOfType<GameManager>(); }
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame(Scenes.FrameLength);
    }

    public static bool Shown(string name)
    {
        return Scenes.Find(name).activeSelf;
    }

    public static List<Collider> Rats()
    {
        return Physics.OverlapSphere(Vector3.zero, 1000f).Where(c => c.GetComponent<RatMovement>() != null).ToList();
    }

    public static void Space()
    {
        Engine.Press(KeyCode.Space);
        Engine.Frame(Scenes.FrameLength);
    }

    /// <summary>
    /// Puts the chef one step in front of the station and presses Space.
    /// </summary>
    public static void Use(string station)
    {
        Chef.transform.position = Scenes.Place(station) + new Vector3(0, 0, 1);
        Space();
    }

    public static void CatchRat()
    {
        while (Rats().Count == 0)
        {
            Scenes.Run(1f);
        }
        Chef.transform.position = Rats()[0].transform.position;
        Space();
        Assert.True(Shown("ratInHand"));
    }

    /// <summary>
    /// Leaves one open order, of the given dish, in the first slot.
    /// </summary>
    public static void OnlyOrder(int dish)
    {
        Array.Clear(Game.orders);
        Game.orders[0] = new GameManager.Order(dish, 40f);
    }

    /// <summary>
    /// Holds the axes while the time passes in frames of the given length, and tells how far the
    /// chef got.
    /// </summary>
    public static float Walk(float x, float z, float seconds, float frameLength = Scenes.FrameLength)
    {
        Vector3 start = Chef.transform.position;
        Engine.SetAxis("Horizontal", x);
        Engine.SetAxis("Vertical", z);
        try
        {
            Scenes.Run(seconds, frameLength);
        }
        finally
        {
            Engine.SetAxis("Horizontal", 0);
            Engine.SetAxis("Vertical", 0);
        }
        return Vector3.Distance(start, Chef.transform.position);
    }

    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    public static void Serve(int dish, string held)
    {
        OnlyOrder(dish);
        int served = Game.successFulOrders;
        Use("orderWindow");
        Assert.False(Shown(held));
        Assert.Equal(served + 1, Game.successFulOrders);
    }

    /// <summary>
    /// Takes the empty pot, fills it at the sink with the chef held still, puts it back and cooks
    /// a rat in it.
    /// </summary>
    public static void MakeSoup()
    {
        Use("soupStove");
        Assert.True(Shown("emptyPotInHand"));
        Use("sink");
        Assert.Equal(0f, Walk(0, 1, 1.9f));
        Scenes.Run(0.2f);
        Assert.True(Shown("waterPotInHand"));
        Rats()[0].transform.position = Scenes.Place("soupStove");
        Use("soupStove");
        Assert.True(Shown("waterPot"));
        Assert.False(Shown("ratInHand"));
        CatchRat();
        Use("soupStove");
        Assert.True(Shown("lid"));
        Scenes.Run(5.1f);
        Assert.True(Shown("soupPot"));
    }
}
