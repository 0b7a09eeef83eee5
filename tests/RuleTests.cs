/*
 * These tests check the single rules that the jobs rest on: how an order pays, what full slots and
 * expired orders do, how steaks burn and are handed out, one action per press, soup servings, the
 * soufflé board, the new GameManager after a scene load, and references left unset. Each test
 * loads a level and arranges orders directly through OnlyOrder or the orders array before acting
 * through Kitchen's Use and Scenes.Run.
 */
using UnityEngine;
using Xunit;
using static Kitchen;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void AnOrderPaysItsDishTimesHalfPlusTheShareOfTimeLeft()
    {
        Load("Level1");
        GameManager game = Game;
        OnlyOrder(1);
        // Dish 1 finished at once with its 40 s still left pays 15, and finished with no time left
        // it pays 5. So the dish is worth 10, and 10 × (0.5 + 1) = 15 and 10 × (0.5 + 0) = 5.
        game.orders[0].orderCompleted();
        Assert.Equal(15f, game.money, 3);
        game.orders[1] = new GameManager.Order(1, 0f);
        game.orders[1].orderCompleted();
        Assert.Equal(20f, game.money, 3);
        Assert.Equal(2, game.successFulOrders);
        // Completing an order counts it and clears its own slot.
        Assert.Null(game.orders[1]);
    }

    [Fact]
    public void AFullSetOfSlotsDropsTheNewOrderAndAnExpiredOrderFailsOnceAndFreesItsSlot()
    {
        Load("Level1");
        GameManager game = Game;
        // Every slot holds a 100 s order, so the customer due within 7.1 s has no free slot: no
        // newCustomerSound is printed and no slot changes.
        for (int i = 0; i < game.orders.Length; i++)
        {
            game.orders[i] = new GameManager.Order(0, 100f);
        }
        GameManager.Order[] before = (GameManager.Order[])game.orders.Clone();
        Assert.DoesNotContain("newCustomerSound", Printed(() => Scenes.Run(7.1f)));
        Assert.Equal(before, game.orders);
        // An expiration time one second in the past makes slot 2 expire on the next update, which
        // clears it and counts one failure.
        game.orders[2].expirationTime = Time.time - 1f;
        Scenes.Run(1f);
        Assert.Null(game.orders[2]);
        Assert.Equal(1, game.failedOrders);
        // Six more seconds let a new order fill the freed slot, and the failure is still counted
        // only once.
        Scenes.Run(6f);
        Assert.NotNull(game.orders[2]);
        Assert.Equal(1, game.failedOrders);
    }

    [Fact]
    public void ASteakLeftOnTheStoveBurnsAndOnlyTheTrashTakesIt()
    {
        Load("Level1");
        // One rat goes on each stove; the lower steak is taken after 5.1 s and thrown away, while
        // the upper one stays.
        CatchRat();
        Use("stoveUp");
        CatchRat();
        Use("stoveDown");
        Scenes.Run(5.1f);
        Use("stoveDown");
        Assert.True(Shown("steakInHand"));
        Use("trashCan");
        // At least 20.1 s after it went on, the upper steak is burned, while the emptied lower
        // stove shows none.
        Scenes.Run(15f);
        Assert.True(Shown("stoveUpBurnedRat"));
        Assert.False(Shown("stoveDownBurnedRat"));
        Use("stoveUp");
        Assert.True(Shown("burnedSteakInHand"));
        // The order window refuses the burned steak and it stays in hand with no order counted;
        // the trash can clears it.
        OnlyOrder(1);
        Use("orderWindow");
        Assert.True(Shown("burnedSteakInHand"));
        Assert.Equal(0, Game.successFulOrders);
        Use("trashCan");
        Assert.False(Shown("burnedSteakInHand"));
    }

    [Theory]
    [InlineData("Level1")]
    [InlineData("Level2")]
    [InlineData("Level3")]
    [InlineData("Level4")]
    [InlineData("Level5")]
    public void AStoveGivesItsSteakToEmptyHandsOnlyAndTimesEachSteakAfresh(string level)
    {
        // The test runs in all five levels, so each must have both stoves, the left blender, the
        // trash can and the order window.
        Load(level);
        string[] stoves = { "stoveUp", "stoveDown" };
        foreach (string stove in stoves)
        {
            CatchRat();
            Use(stove);
        }
        CatchRat();
        Use("blenderLeft");
        Scenes.Run(5.1f);
        Use("blenderLeft");
        // Dish 2 is the sushi order, so the wine is refused and stays in hand.
        OnlyOrder(2);
        Use("orderWindow");
        Assert.True(Shown("wineInHand"));
        // With wine in hand the stove keeps its steak, and it hands the steak over only once the
        // hands are empty.
        Use("stoveUp");
        Assert.False(Shown("steakInHand"));
        Use("trashCan");
        Assert.False(Shown("wineInHand"));
        Use("stoveUp");
        Assert.True(Shown("steakInHand"));
        // With a steak already held, the lower stove keeps its own steak.
        Use("stoveDown");
        Assert.True(Shown("stoveDownCookedRat"));
        Use("trashCan");
        Use("stoveDown");
        Use("trashCan");
        Assert.False(Shown("steakInHand"));
        // Fresh steaks at 15 s are cooked with a checkmark and not burned, and 5.1 s later both
        // are burned, so each timer starts when its steak goes on.
        foreach (string stove in stoves)
        {
            CatchRat();
            Use(stove);
        }
        Scenes.Run(15f);
        Assert.All(stoves, stove => Assert.True(Shown(stove + "CookedRat") && Shown(stove + "Checkmark") && !Shown(stove + "BurnedRat")));
        Scenes.Run(5.1f);
        Assert.All(stoves, stove => Assert.True(Shown(stove + "BurnedRat")));
    }

    [Theory]
    [InlineData("Level3")]
    [InlineData("Level4")]
    [InlineData("Level5")]
    public void OnePressAtTheCuttingBoardOrTheFridgeDoesOneThing(string level)
    {
        Load(level);
        CatchRat();
        // A rat placed at the station is within reach of the press too, yet the press must only
        // cut the held rat.
        Rats()[0].transform.position = Scenes.Place("cuttingBoard");
        Use("cuttingBoard");
        Scenes.Run(3.1f);
        Assert.True(Shown("sushiInHand"));
        Assert.False(Shown("ratInHand"));
        Use("trashCan");
        CatchRat();
        Use("blenderLeft");
        Scenes.Run(5.1f);
        Use("blenderLeft");
        // The fridge press must only store the wine and not also pick up the rat beside it.
        Rats()[0].transform.position = Scenes.Place("fridge");
        Use("fridge");
        Assert.False(Shown("ratInHand"));
    }

    [Fact]
    public void SoupGivesThreeServingsAndThenNeedsThePotAgain()
    {
        Load("Level4");
        MakeSoup();
        // Three servings are taken and thrown away, after which the pot is gone and the stove
        // hands out the empty pot instead of soup.
        for (int serving = 0; serving < 3; serving++)
        {
            Use("soupStove");
            Assert.True(Shown("soupInHand"));
            Use("trashCan");
        }
        Assert.False(Shown("soupPot"));
        Use("soupStove");
        Assert.False(Shown("soupInHand"));
        Assert.True(Shown("emptyPotInHand"));
    }

    [Fact]
    public void TheSouffleBoardTakesTwoRatsBeforeItCanBeCarried()
    {
        Load("Level5");
        // One rat fills only the left cup, and a press with empty hands leaves the board on the
        // counter.
        CatchRat();
        Use("souffleCounter");
        Assert.True(Shown("leftSuffleCupDeadRat"));
        Use("souffleCounter");
        Assert.False(Shown("suffleBoardInHand"));
        Assert.True(Shown("souffleBoard"));
    }

    [Fact]
    public void AfterASceneLoadTheNewGameManagerCounts()
    {
        Load("Level1");
        GameManager first = Game;
        // The scene change needs one frame. Afterwards both Game and GameManager.Instance must be
        // the new manager, which starts counting from zero.
        Object.FindObjectOfType<SceneManagerScript>().LoadScene("Level2");
        Engine.Frame(Scenes.FrameLength);
        Assert.NotSame(first, Game);
        Assert.Same(Game, GameManager.Instance);
        OnlyOrder(2);
        Game.orders[0].orderCompleted();
        Assert.Equal(1, Game.successFulOrders);
    }

    [Fact]
    public void MissingPiecesLogOrDoNothing()
    {
        Load("Level1");
        string log = Printed(() =>
        {
            // A RatSpawner without a prefab logs to the console on its first frame.
            new GameObject("spawner").AddComponent<RatSpawner>();
            Engine.Frame(Scenes.FrameLength);
        });
        Assert.Contains("Rat prefab is not assigned", log);
        GameManager game = Game;
        log = Printed(() =>
        {
            // An unknown scene name is logged and leaves the scene and its GameManager in place.
            Object.FindObjectOfType<SceneManagerScript>().LoadScene("Level9");
            Engine.Frame(Scenes.FrameLength);
        });
        Assert.Contains("Level9", log);
        Assert.Equal("Level1", Engine.SceneName);
        Assert.Same(game, Game);
        // Popup buttons with nothing assigned must return without throwing.
        new GameObject("buttons").AddComponent<OpenPopUp>().OpenPopup();
        new GameObject("buttons").AddComponent<ClosePopUp>().ClosePopup();
    }
}
