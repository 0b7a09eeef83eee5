/*
 * Each test loads a scene with Load and then drives it frame by frame through Scenes.Run and
 * Engine.Frame. It checks a whole job end to end: a round of orders that ends on the end screen,
 * the chef's walking, how rats spawn and wander, each level's dish from caught rat to served
 * order, and the menu's scene changes. Kitchen's helpers place the chef at a station and press
 * Space, so each Use call is one interaction of one frame.
 */
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Kitchen;

/// <summary>
/// One test a job that the start runs.
/// </summary>
public class JobTests
{
    [Fact]
    public void ARoundBringsOrdersFailsTheLateOnesAndEndsOnTheEndScreen()
    {
        Load("Level1");
        GameManager game = Game;
        // Right after loading there is exactly one order, in slot 0, and its slot has been opened
        // and shows that order's icon.
        GameObject slot = Scenes.Find("slot0");
        Assert.NotNull(game.orders[0]);
        Assert.Null(game.orders[1]);
        Assert.Equal("Open", slot.GetComponent<Animator>().lastTrigger);
        // The slot's texture must be the very SwapIcon entry indexed by the order's orderId, not a
        // copy.
        Assert.Same(Scenes.Find("ui").GetComponent<SwapIcon>().icons[game.orders[0].orderId], slot.GetComponent<RawImage>().texture);
        // A second order has arrived in slot 1 by 7 s.
        Scenes.Run(7f);
        Assert.NotNull(game.orders[1]);
        // By now 40.1 s have passed in all, and the test expects one order to have failed and its
        // slot's animator to have been sent Close.
        Scenes.Run(33.1f);
        Assert.Equal(1, game.failedOrders);
        Assert.Equal("Close", slot.GetComponent<Animator>().lastTrigger);
        Assert.False(Shown("endscreen"));
        // 140 s more, 180.1 s in all, end the round: the end screen shows, the timer reads 0 and
        // the sun's x angle is near 180.
        Scenes.Run(140f);
        Assert.True(Shown("endscreen"));
        Assert.Equal("0", Scenes.Find("timer").GetComponent<TextMeshProUGUI>().text);
        Assert.InRange(Scenes.Find("sun").transform.localEulerAngles.x, 179f, 181f);
        // Nothing was served, so the money and completed texts show 0, while the failed text
        // follows the counter.
        Assert.Equal("YOU EARNED 0 MONEY", Scenes.Find("moneytxt").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal($"YOU FAILED {game.failedOrders} ORDERS", Scenes.Find("failedorderstxt").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("YOU COMPLETED 0 ORDERS", Scenes.Find("completeorderstxt").GetComponent<TextMeshProUGUI>().text);
        // The counter and a shallow copy of the slots are taken, and a further minute must change
        // neither, so no order arrives or fails after the round ends.
        int failed = game.failedOrders;
        GameManager.Order[] open = (GameManager.Order[])game.orders.Clone();
        Scenes.Run(60f);
        Assert.Equal(failed, game.failedOrders);
        Assert.Equal(open, game.orders);
    }

    [Fact]
    public void TheChefWalksWithTheAxesNoFasterOnDiagonalsAndFacesItsWay()
    {
        Load("Level1");
        // Walk returns the straight-line distance covered, so one second of full right input
        // covers about 5 units and turns the chef to a yaw of about 90.
        Assert.InRange(Walk(1, 0, 1f), 4.9f, 5.1f);
        Assert.InRange(Chef.transform.localEulerAngles.y, 89f, 91f);
        // Both axes at 1 still give about 5 units rather than 5 × 1.414 ≈ 7.07, and the chef faces
        // 45 degrees.
        Assert.InRange(Walk(1, 1, 1f), 4.9f, 5.1f);
        Assert.InRange(Chef.transform.localEulerAngles.y, 44f, 46f);
        // Frames of 0.01 s must give the same distance as Scenes.FrameLength frames, so speed does
        // not depend on frame length.
        Assert.InRange(Walk(1, 0, 1f, 0.01f), 4.9f, 5.1f);
    }

    [Fact]
    public void RatsComeInABurstThenEverySixSecondsAndWanderInTheirBox()
    {
        Load("Level1");
        // Two rats exist right after load, six at 4.5 s and seven at 6.5 s.
        Assert.Equal(2, Rats().Count);
        Scenes.Run(4.5f);
        Assert.Equal(6, Rats().Count);
        Scenes.Run(2f);
        Assert.Equal(7, Rats().Count);
        Scenes.Run(10f);
        // Rats() searches 1000 units around the origin, so every live rat is checked against the
        // ±5.1 box on x and z.
        Assert.All(Rats(), rat => Assert.True(System.Math.Abs(rat.transform.position.x) <= 5.1f && System.Math.Abs(rat.transform.position.z) <= 5.1f));
        // A rat standing at its target waits and then picks one new target, not one a frame.
        RatMovement waiting = Rats()[0].GetComponent<RatMovement>();
        // Zeroing the private velocity and putting the rat exactly on its private targetPoint
        // makes it arrive at once.
        FieldInfo target = typeof(RatMovement).GetField("targetPoint", BindingFlags.Instance | BindingFlags.NonPublic);
        typeof(RatMovement).GetField("velocity", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(waiting, Vector3.zero);
        waiting.transform.position = (Vector3)target.GetValue(waiting);
        int targets = 0;
        // A change counts when the boxed targetPoint read before a frame is not Equals to the one
        // read after it.
        for (int frame = 0; frame < 150; frame++)
        {
            object before = target.GetValue(waiting);
            Engine.Frame(Scenes.FrameLength);
            targets += before.Equals(target.GetValue(waiting)) ? 0 : 1;
        }
        Assert.InRange(targets, 1, 2);
    }

    [Fact]
    public void Level1TurnsARatIntoWineAndServesIt()
    {
        Load("Level1");
        CatchRat();
        // Using the left blender takes the rat out of the hand, and the blend finishes between 4.9
        // and 5.1 s later.
        Use("blenderLeft");
        Assert.False(Shown("ratInHand"));
        Scenes.Run(4.9f);
        Assert.False(Shown("blenderLeftFull"));
        Scenes.Run(0.2f);
        Assert.True(Shown("blenderLeftFull"));
        Use("blenderLeft");
        Assert.True(Shown("wineInHand"));
        Serve(0, "wineInHand");
        // This single wine serving must bring money to between 7.45 and 7.5.
        Assert.InRange(Game.money, 7.45f, 7.5f);
    }

    [Fact]
    public void Level2CutsARatIntoSushiWithTheChefHeldStill()
    {
        Load("Level2");
        CatchRat();
        Use("cuttingBoard");
        // During the cut the chef must not move at all under 2.9 s of held input, and 0.2 s more
        // finishes the sushi.
        Assert.Equal(0f, Walk(1, 0, 2.9f));
        Assert.False(Shown("sushiInHand"));
        Scenes.Run(0.2f);
        Assert.True(Shown("sushiInHand"));
        Serve(2, "sushiInHand");
    }

    [Fact]
    public void Level3FreezesWineIntoSorbet()
    {
        Load("Level3");
        CatchRat();
        Use("blenderRight");
        Scenes.Run(5.1f);
        Use("blenderRight");
        // The fridge takes the wine, and after 5.1 s a second press gives back sorbet.
        Use("fridge");
        Assert.False(Shown("wineInHand"));
        Scenes.Run(5.1f);
        Use("fridge");
        Assert.True(Shown("sorbetInHand"));
        Serve(3, "sorbetInHand");
    }

    [Fact]
    public void Level4CooksSoupInAPotFilledAtTheSink()
    {
        Load("Level4");
        MakeSoup();
        Use("soupStove");
        Assert.True(Shown("soupInHand"));
        Serve(4, "soupInHand");
    }

    [Fact]
    public void Level5BakesTwoRatsIntoTwoSouffles()
    {
        Load("Level5");
        CatchRat();
        // The first rat fills one cup, the second fills the right cup, and a third press with
        // empty hands lifts the board.
        Use("souffleCounter");
        CatchRat();
        Use("souffleCounter");
        Assert.True(Shown("rightSuffleCupDeadRat"));
        Use("souffleCounter");
        Assert.True(Shown("suffleBoardInHand"));
        // A single bake in the oven returns the board with its baked cups, and the counter then
        // shows both soufflés.
        Use("oven");
        Assert.False(Shown("suffleBoardInHand"));
        Scenes.Run(5.1f);
        Use("oven");
        Assert.True(Shown("suffleBoardwithLeftCupBakedInHand"));
        Use("souffleCounter");
        Assert.True(Shown("leftSouffleBaked") && Shown("rightSouffleBaked"));
        // Each press takes one soufflé for a dish-5 order, so two rounds empty the counter.
        for (int souffle = 0; souffle < 2; souffle++)
        {
            Use("souffleCounter");
            Serve(5, "souffleInHand");
        }
        Assert.False(Shown("leftSouffleBaked") || Shown("rightSouffleBaked"));
    }

    [Fact]
    public void TheMenuLoadsALevelAndComesBack()
    {
        Load("Menu");
        // The popup opens and closes through its button scripts.
        Object.FindObjectOfType<OpenPopUp>().OpenPopup();
        Assert.True(Shown("popup"));
        Object.FindObjectOfType<ClosePopUp>().ClosePopup();
        Assert.False(Shown("popup"));
        // The load takes effect only after the frame that follows it.
        Object.FindObjectOfType<SceneManagerScript>().LoadScene("Level3");
        Engine.Frame(Scenes.FrameLength);
        Assert.NotNull(Object.FindObjectOfType<InteractionManager_Level3>());
        Object.FindObjectOfType<SceneManagerScript>().LoadScene("Menu");
        Engine.Frame(Scenes.FrameLength);
        Assert.Equal("Menu", Engine.SceneName);
        Assert.NotNull(Object.FindObjectOfType<QuitGame>());
        // The menu scene has no GameManager, so Game finds none.
        Assert.Null(Game);
    }
}
