/*
 * Plays Level1 as example/ builds it and checks the game's rules from outside, through Input,
 * Program.Run and the fields of GameController and the two player controllers. Tests copy the
 * prefabs in hazardsP1 and hazardsP2 to chosen spots, so obstacle positions and timing are known
 * without waiting for spawns. Player 1's half is the upper one (y above 0) and player 2's the
 * lower, and lane n lies at the height of spawn index n - 1. xUnit makes a new instance for each
 * test, so the constructor gives every test a freshly loaded scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, then the rules they rest on, each playing Level1 as example/
/// builds it. The engine is one per process, so the tests of this class run one after another.
/// </summary>
public class GameTests
{
    static readonly string[] P1Slots = { "LeftButtonTop1", "LeftButtonTop2", "LeftButtonBottom1", "LeftButtonBottom2" };
    static readonly string[] P2Slots = { "RightButtonTop1", "RightButtonTop2", "RightButtonBottom1", "RightButtonBottom2" };

    GameController game;

    public GameTests()
    {
        // Axes keep their value until set again, so values left by an earlier test are cleared
        // here; buttons need no reset, because every frame releases them.
        Input.SetAxis("VerticalWS", 0f);
        Input.SetAxis("VerticalUPDOWN", 0f);
        Level1.Load();
        // One frame runs Start on every new script, as Program.Show does for a newly loaded scene.
        Program.Run(Program.Frame);
        game = Object.FindObjectOfType<GameController>();
    }

    Player1Controller Player1 => game.Player1.GetComponent<Player1Controller>();
    Player2Controller Player2 => game.Player2.GetComponent<Player2Controller>();

    /// <summary>
    /// The buttons stay pressed for exactly this one frame; the result is false when that frame
    /// called Application.Quit.
    /// </summary>
    static bool Press(params string[] buttons)
    {
        foreach (string button in buttons) Input.PressButton(button);
        return Program.Run(Program.Frame);
    }

    /// <summary>
    /// The copy keeps the prefab's tag and script fields and joins the scene at once, so
    /// Program.Obstacles finds it at once and it runs from the next frame.
    /// </summary>
    static GameObject Place(GameObject hazard, float x, float y)
    {
        return Object.Instantiate(hazard, new Vector2(x, y), Quaternion.identity);
    }

    /// <summary>
    /// The indices of the objects shown, such as "012" for three hearts.
    /// </summary>
    static string Shown(GameObject[] objects)
    {
        // For example, hearts 0 and 2 shown give "02".
        return string.Concat(Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf));
    }

    string[] Texts()
    {
        return new[] { game.scoreText, game.scoreText1, game.blocksBrokenTextP1, game.blocksBrokenTextP11, game.blocksBrokenTextP2, game.blocksBrokenTextP21 }.Select(t => t.text).ToArray();
    }

    [Fact]
    public void ARoundStartsWithEmptyHandsFullSlotsZeroScoresAndThreeHearts()
    {
        // Index 4 of each attack array is the empty hand, and slot k starts by showing tool k, so
        // "0" to "3" means every slot is full.
        Assert.Same(game.attackToolsP1[4], Player1.attack);
        Assert.Same(game.attackToolsP2[4], Player2.attack);
        Assert.Equal(new[] { "0", "1", "2", "3" }, new[] { game.tools1, game.tools2, game.tools3, game.tools4 }.Select(Shown));
        Assert.Equal(new[] { "Score: 0", "Score: 0", "Blocks Broken: 0", "Blocks Broken: 0", "Blocks Broken: 0", "Blocks Broken: 0" }, Texts());
        Assert.Equal("012", Shown(game.P1Hearts));
        Assert.Equal("012", Shown(game.P2Hearts));
    }

    [Fact]
    public void EachHalfSpawnsOneObstacleEveryThreeSecondsAfterFive()
    {
        // With the constructor's frame this reaches 4.92 s after the load with nothing spawned,
        // and the next 0.2 s passes 5 s.
        Program.Run(4.9f);
        Assert.Empty(Program.Obstacles());

        Program.Run(0.2f);
        GameObject top = Assert.Single(Program.Obstacles(), o => o.transform.position.y > 0f);
        Assert.NotNull(top.GetComponent<HazardMovementP1>());
        // The third argument is a tolerance: each obstacle appears near the far end of its half,
        // in one of that half's lanes.
        Assert.Equal(6.389f, top.transform.position.x, 0.1f);
        Assert.Contains(top.transform.position.y, game.hazardSpawnsP1);
        GameObject bottom = Assert.Single(Program.Obstacles(), o => o.transform.position.y < 0f);
        Assert.NotNull(bottom.GetComponent<HazardMovementP2>());
        Assert.Equal(-6.389f, bottom.transform.position.x, 0.1f);
        Assert.Contains(bottom.transform.position.y, game.hazardSpawnsP2);

        Program.Run(3f);
        Assert.Equal(4, Program.Obstacles().Length);
    }

    [Fact]
    public void ObstaclesScrollTowardTheirPlayerAtScrollSpeed()
    {
        GameObject top = Place(game.hazardsP1[1], 0f, game.hazardSpawnsP1[2]);
        GameObject bottom = Place(game.hazardsP2[1], 0f, game.hazardSpawnsP2[2]);
        Program.Run(Program.Frame);
        Program.Run(1f);
        // Both obstacles started at x 0, and each moves toward its own player: the top one toward
        // x -5 and the bottom one toward x 5.
        Assert.Equal(-0.75f, top.transform.position.x, 0.01f);
        Assert.Equal(0.75f, bottom.transform.position.x, 0.01f);
    }

    [Fact]
    public void TheAxisMovesAPlayerOneLanePerQuarterSecond()
    {
        // A negative axis raises the lane number by one on the first frame it is read.
        Input.SetAxis("VerticalWS", -1f);
        Input.SetAxis("VerticalUPDOWN", -1f);
        Program.Run(Program.Frame);
        Assert.Equal(2, Player1.gridSpace);
        Assert.Equal(2, Player2.gridSpace);
        // Still at lane 2 after 0.2 s, but at lane 3 after 0.3 s, so a held axis steps once per
        // quarter second.
        Program.Run(0.2f);
        Assert.Equal(2, Player1.gridSpace);
        Program.Run(0.1f);
        Assert.Equal(3, Player1.gridSpace);
        Assert.Equal(game.hazardSpawnsP1[2], game.Player1.transform.position.y);

        Input.SetAxis("VerticalWS", 0f);
        // The held -1 also took player 2 to lane 3; a positive axis brings it back to 2, while
        // player 1, whose axis is now 0, stays put.
        Input.SetAxis("VerticalUPDOWN", 1f);
        Program.Run(0.3f);
        Assert.Equal(2, Player2.gridSpace);
        Assert.Equal(game.hazardSpawnsP2[1], game.Player2.transform.position.y);
    }

    [Fact]
    public void TheDeadZoneDoesNothingAndLanesStayBetweenOneAndSix()
    {
        // -0.1 is too small to move a player, and +1 at lane 1 has no lower lane to go to.
        Input.SetAxis("VerticalWS", -0.1f);
        Input.SetAxis("VerticalUPDOWN", 1f);
        Program.Run(0.5f);
        Assert.Equal(1, Player1.gridSpace);
        Assert.Equal(1, Player2.gridSpace);

        Input.SetAxis("VerticalWS", -1f);
        // Three seconds would allow about twelve steps, but the lane stops at 6.
        Program.Run(3f);
        Assert.Equal(6, Player1.gridSpace);
        Assert.Equal(game.hazardSpawnsP1[5], game.Player1.transform.position.y);
    }

    [Fact]
    public void ASlotButtonSwapsTheHeldToolAndTheOtherPlayerCanTakeIt()
    {
        // Player 1 holds the empty hand, so taking the pickaxe from slot 2 leaves that slot empty.
        Press("LeftButtonTop2");
        Assert.Same(game.attackToolsP1[1], Player1.attack);
        Assert.Equal("", Shown(game.tools2));

        // Taking the shovel puts the held pickaxe into slot 1, which then shows index 1.
        Press("LeftButtonTop1");
        Assert.Same(game.attackToolsP1[0], Player1.attack);
        Assert.Equal("1", Shown(game.tools1));

        // The slots are shared: player 2, holding the empty hand, takes the pickaxe that player 1
        // left, and slot 1 then shows nothing.
        Press("RightButtonTop1");
        Assert.Same(game.attackToolsP2[1], Player2.attack);
        Assert.Equal("", Shown(game.tools1));
    }

    [Fact]
    public void AThrowFliesOutComesBackAndIsGoneAfterHalfASecond()
    {
        Press("LeftButtonBottom3", "RightButtonBottom3");
        Transform attack1 = Assert.Single(GameObject.FindGameObjectsWithTag("Hand1")).transform;
        Transform attack2 = Assert.Single(GameObject.FindGameObjectsWithTag("Hand2")).transform;
        // The throw starts at player 1's weaponSpot, x -5 + 0.6 = -4.4.
        Assert.Equal(-4.4f, attack1.position.x, 0.01f);

        Program.Run(0.2f);
        float out1 = attack1.position.x;
        float out2 = attack2.position.x;
        Assert.True(out1 > -2f && out2 < 2f);
        // Pressing fire while a throw is out adds no second hand.
        Press("LeftButtonBottom3");
        Assert.Single(GameObject.FindGameObjectsWithTag("Hand1"));

        Program.Run(0.2f);
        Assert.True(attack1.position.x < out1 && attack2.position.x > out2);
        Program.Run(0.15f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Hand1"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Hand2"));
    }

    [Fact]
    public void TheMatchingToolOfEitherPlayerBreaksAnObstacle()
    {
        for (int tool = 0; tool < 4; tool++)
        {
            // Each obstacle sits in lane 1, where its player stands, 3 units in front of it, and
            // only tool k is thrown at obstacle k.
            Break(P1Slots[tool], "LeftButtonBottom3", Place(game.hazardsP1[tool], -2f, game.hazardSpawnsP1[0]));
            Assert.Equal(tool + 1, game.blocksBrokenP1);
            Break(P2Slots[tool], "RightButtonBottom3", Place(game.hazardsP2[tool], 2f, game.hazardSpawnsP2[0]));
            Assert.Equal(tool + 1, game.blocksBrokenP2);
        }
        // Eight breaks at ten points each give the shared score of 80, shown in both score texts.
        Assert.Equal(80, game.score);
        Assert.Equal(new[] { "Score: 80", "Score: 80", "Blocks Broken: 4", "Blocks Broken: 4", "Blocks Broken: 4", "Blocks Broken: 4" }, Texts());
    }

    /// <summary>
    /// Takes the tool from slot, throws it at the obstacle and puts it back.
    /// </summary>
    static void Break(string slot, string fire, GameObject obstacle)
    {
        Press(slot);
        Press(fire);
        // 0.6 s covers the whole throw, which is gone a little after half a second.
        Program.Run(0.6f);
        Assert.DoesNotContain(obstacle, Program.Obstacles());
        // Pressing the slot again returns the tool, so the next pass starts with its slot full and
        // the hand empty.
        Press(slot);
    }

    [Fact]
    public void AnyOtherToolLeavesTheObstacle()
    {
        Press("LeftButtonTop1");
        // While holding the shovel, player 1 throws along lane 1 at the Stone, Flower and Slime
        // copies at x -2.5, -1.8 and -1.1.
        GameObject[] obstacles = new[] { 1, 2, 3 }.Select(i => Place(game.hazardsP1[i], -3.2f + 0.7f * i, game.hazardSpawnsP1[0])).ToArray();
        Press("LeftButtonBottom3");
        Program.Run(0.6f);
        Assert.All(obstacles, o => Assert.Contains(o, Program.Obstacles()));
        Assert.Equal(0, game.score);
    }

    [Fact]
    public void AnObstacleThatGetsPastAPlayerCostsOneHeart()
    {
        // This Dirt in lane 2 passes player 1 in lane 1 without touching it and reaches the damage
        // zone behind the player at x -6.5.
        Place(game.hazardsP1[0], -4f, game.hazardSpawnsP1[1]);
        Place(game.hazardsP2[0], 4f, game.hazardSpawnsP2[1]);
        Program.Run(3f);
        Assert.Equal("01", Shown(game.P1Hearts));
        Assert.Equal("01", Shown(game.P2Hearts));
        Assert.False(game.P1Lost || game.P2Lost);
    }

    [Fact]
    public void AnObstacleTouchingAPlayerEndsItsRun()
    {
        // An obstacle in the player's own lane reaches the player within a second, and that
        // contact takes all the health at once.
        Place(game.hazardsP1[0], -4f, game.hazardSpawnsP1[0]);
        Place(game.hazardsP2[3], 4f, game.hazardSpawnsP2[0]);
        Program.Run(1f);
        Assert.Equal(0, game.healthP1);
        Assert.Equal(0, game.healthP2);
        Assert.True(game.P1Lost && game.P2Lost);
        Assert.Equal("", Shown(game.P1Hearts));
    }

    [Fact]
    public void ALostPlayerCannotMoveThrowOrSwapAndItsHalfStopsSpawning()
    {
        // Three Dirt obstacles in lanes 2 to 4 all get past, and each takes one of player 1's
        // three hearts.
        foreach (int lane in new[] { 1, 2, 3 }) Place(game.hazardsP1[0], -4f, game.hazardSpawnsP1[lane]);
        Program.Run(3f);
        Assert.True(game.P1Lost);
        Assert.Equal("", Shown(game.P1Hearts));

        Input.SetAxis("VerticalWS", -1f);
        Press("LeftButtonTop1", "LeftButtonBottom3");
        Program.Run(0.5f);
        Assert.Equal(1, Player1.gridSpace);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Hand1"));
        Assert.Same(game.attackToolsP1[4], Player1.attack);
        Assert.Equal("0", Shown(game.tools1));

        // Player 1's half gets no obstacle after the loss, not even the spawn already waiting.
        GameObject[] before = Program.Obstacles();
        Program.Run(6f);
        Assert.All(Program.Obstacles().Where(o => o.transform.position.y > 0f), o => Assert.Contains(o, before));
        // Player 2 has not lost, so its lower half keeps getting obstacles over the same 6 s.
        Assert.True(Program.Obstacles().Count(o => o.transform.position.y < 0f) > before.Count(o => o.transform.position.y < 0f));
    }

    [Fact]
    public void AMoveOrThrowUnderwayDoesNotUnlockAPlayerWhoLost()
    {
        // Each player steps down into an obstacle and throws at once, so both lose while the lane
        // lock and the throw still run.
        Place(game.hazardsP1[0], -5f, game.hazardSpawnsP1[1]);
        Place(game.hazardsP2[0], 5f, game.hazardSpawnsP2[1]);
        Input.SetAxis("VerticalWS", -1f);
        Input.SetAxis("VerticalUPDOWN", -1f);
        Press("LeftButtonBottom3", "RightButtonBottom3");
        Program.Run(Program.Frame);
        Assert.True(game.P1Lost && game.P2Lost);
        // Thirty frames, 0.6 s, outlast both the quarter-second lane lock and the throw, so
        // neither of them may set canMove or canFire back.
        for (int frame = 0; frame < 30; frame++)
        {
            Assert.False(Player1.canMove || Player1.canFire || Player2.canMove || Player2.canFire);
            Program.Run(Program.Frame);
        }
    }

    [Fact]
    public void AfterBothLoseAMenuButtonStartsAFreshRound()
    {
        Place(game.hazardsP1[0], -4f, game.hazardSpawnsP1[0]);
        Place(game.hazardsP2[0], 4f, game.hazardSpawnsP2[0]);
        Program.Run(1f);
        Assert.True(game.P1Lost && game.P2Lost);

        // With both players lost, the menu button does not quit; the reload waits for the end of
        // that frame, and one more frame runs Start on the new scripts.
        Assert.True(Press("LeftMenuButton"));
        Program.Run(Program.Frame);
        GameController fresh = Object.FindObjectOfType<GameController>();
        Assert.NotSame(game, fresh);
        game = fresh;
        Assert.Equal("012", Shown(game.P1Hearts));
        Assert.Equal("012", Shown(game.P2Hearts));
        Assert.Equal("Score: 0", game.scoreText.text);
        Assert.Empty(Program.Obstacles());

        Input.SetAxis("VerticalWS", -1f);
        Assert.True(Program.Run(Program.Frame));
        Assert.Equal(2, Player1.gridSpace);
    }

    [Fact]
    public void DuringARoundEitherMenuButtonQuits()
    {
        // During a round the button quits. Reloading outside a frame rebuilds the scene at once,
        // so the right button is also tried on a running round.
        Assert.False(Press("LeftMenuButton"));
        Level1.Load();
        Assert.False(Press("RightMenuButton"));
    }

    [Fact]
    public void AnObstacleThatLeavesTheFieldIsDestroyed()
    {
        // The field box is 16 wide, so an obstacle with a 0.5 box overlaps it only while x stays
        // above -8.25; one starting at -7.5 is still inside after 0.5 s.
        GameObject obstacle = Place(game.hazardsP1[0], -7.5f, game.hazardSpawnsP1[1]);
        Program.Run(0.5f);
        Assert.Contains(obstacle, Program.Obstacles());
        Program.Run(1f);
        Assert.DoesNotContain(obstacle, Program.Obstacles());
    }
}
