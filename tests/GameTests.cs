using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's scene, time, input and sounds are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static readonly string[] k_axes = { "P1", "P2", "P1Attack", "P2Attack" };

    GameController m_game;
    Crowd m_crowd;
    Wrestlers m_wrestlers;

    static GameTests()
    {
        Scenes.Register();
    }

    void Load(int scene)
    {
        foreach (string axis in k_axes)
        {
            Input.SetAxis(axis, 0.0f);
        }
        AudioSource.played.Clear();
        // A fixed seed makes every UnityEngine.Random draw repeat from run to run, so counts such
        // as the number of tacos stay stable.
        UnityEngine.Random.InitState(7);
        SceneManager.LoadScene(scene);
        // Builds the scene now rather than at the end of the next frame, so the fields below can
        // be found; in the menu all three are null.
        SceneManager.LoadPending();
        m_game = UnityEngine.Object.FindObjectOfType<GameController>();
        m_crowd = UnityEngine.Object.FindObjectOfType<Crowd>();
        m_wrestlers = UnityEngine.Object.FindObjectOfType<Wrestlers>();
    }

    // Loads the fight and runs the count-in.
    void Fight()
    {
        Load(1);
        Run(3.1f);
        // 3.1 s is 186 frames, just past the three one-second count-in numbers.
        Assert.Equal(GameController.eGameState.FIGHTING, m_game.m_gameState);
    }

    // Runs frames for up to the given seconds, rocking the named sticks fully between -1 and 1,
    // and stops once until holds; says whether it did.
    bool Run(float seconds, Func<bool> until = null, params string[] rocked)
    {
        // Frames are seconds times 60, rounded: 0.45 s is 27 frames and 1.05 s is 63.
        for (int frame = 0; frame < Math.Round(seconds * 60.0f); ++frame)
        {
            foreach (string axis in rocked)
            {
                // Even frames give 1 and odd frames -1, so a rocked stick crosses fully every
                // frame.
                Input.SetAxis(axis, frame % 2 == 0 ? 1.0f : -1.0f);
            }
            Engine.Frame();
            if (until != null && until())
                return true;
        }
        return false;
    }

    static int Plays(string clip)
    {
        return AudioSource.played.Count(p => p.clip.name == clip);
    }

    float Intensity()
    {
        // Reads a private field by name, so if it is renamed in Crowd, GetField returns null and
        // this throws.
        return (float)typeof(Crowd).GetField("m_p1Intensity", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_crowd);
    }

    string CountIn()
    {
        return m_game.m_countInImage.enabled ? m_game.m_countInImage.sprite.name : "-";
    }

    [Fact]
    public void Menu_FocusesTwoPlayerAndEitherButtonLoadsTheFight()
    {
        foreach (string name in new[] { "TwoPlayerButton", "OnePlayerButton" })
        {
            // Each pass reloads the menu, so the second button is pressed in a fresh scene.
            Load(0);
            Engine.Frame();
            Assert.Same(GameObject.Find("TwoPlayerButton").GetComponent<Button>(), Button.selected);

            GameObject.Find(name).GetComponent<Button>().onClick();
            Engine.Frame();
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameController>());
        }
    }

    [Fact]
    public void CountIn_ShowsEachNumberForASecondThenStartsTheFight()
    {
        Load(1);
        // Times since the load: 0.5 s shows tres, 1.5 s dos, 2.5 s uno, and 2.95 s is still
        // counting in with no ding.
        Run(0.5f);
        Assert.Equal("tres", CountIn());
        Run(1.0f);
        Assert.Equal("dos", CountIn());
        Run(1.0f);
        Assert.Equal("uno", CountIn());
        Run(0.45f);
        Assert.Equal(GameController.eGameState.COUNT_IN, m_game.m_gameState);
        Assert.Equal(0, Plays("startDing"));

        // At 3.05 s the fight has started with onda shown; at 4.1 s the image is hidden and
        // startDing has played once.
        Run(0.1f);
        Assert.Equal(GameController.eGameState.FIGHTING, m_game.m_gameState);
        Assert.Equal("onda", CountIn());
        Run(1.05f);
        Assert.Equal("-", CountIn());
        Assert.Equal(1, Plays("startDing"));
    }

    [Fact]
    public void Crowd_RockingSendsWavesAndCheers()
    {
        Fight();
        // Before any swing the crowd stays within 0.0025 of its built height; three seconds of
        // rocking P1 must lift someone higher and play a cheer at volume 3.
        Assert.True(Scenes.HighestLift() <= 0.0025f);

        Run(3.0f, null, "P1");
        Assert.True(Scenes.HighestLift() > 0.0025f);
        Assert.Contains(AudioSource.played, p => p.clip.name.StartsWith("cheer") && p.volume == 3.0f);
    }

    [Fact]
    public void Influence_MovesOnlyWhileFightingAndTheBarsDrawFromOppositeEdges()
    {
        Load(1);
        // 2.9 s of rocking falls inside the count-in, so influence must stay at 50 each; the next
        // 0.2 s idle reaches the fight.
        Run(2.9f, null, "P1");
        Assert.Equal(50.0f, m_crowd.m_p1Influence);
        Assert.Equal(50.0f, m_crowd.m_p2Influence);

        Run(0.2f);
        Run(2.0f, null, "P1");
        Assert.True(m_crowd.m_p1Influence > 55.0f);
        Assert.Equal(100.0f, m_crowd.m_p1Influence + m_crowd.m_p2Influence, 3);

        float p2Width = Screen.width * m_crowd.m_p2Influence / 100.0f;
        Assert.Equal(2, GUI.drawn.Count);
        Assert.Equal((Color.red, new Rect(0.0f, 0.0f, Screen.width * m_crowd.m_p1Influence / 100.0f, 50.0f)), GUI.drawn[0]);
        // Red grows from the left edge and blue from the right: with p1 at 60 on the 800-wide
        // screen, red is x 0 width 480 and blue is x 480 width 320.
        Assert.Equal((Color.blue, new Rect(Screen.width - p2Width, 0.0f, p2Width, 50.0f)), GUI.drawn[1]);
    }

    [Fact]
    public void Tacos_FlyFromTheThrowersStandAndLowerTheOtherSideOnLanding()
    {
        Fight();
        // Held sticks count one swing each, enough for a taco or two; player 2 starts leftward.
        Input.SetAxis("P1Attack", 1.0f);
        Input.SetAxis("P2Attack", -1.0f);
        Run(0.3f);
        Input.SetAxis("P1Attack", 0.0f);
        Input.SetAxis("P2Attack", 0.0f);

        GameObject[] tacos = Engine.objects.Where(o => o.name == "Taco(Clone)").ToArray();
        // x < 0 counts tacos thrown from the left stand at x = -4; the rest came from the right.
        int fromLeft = tacos.Count(t => t.transform.position.x < 0.0f);
        int fromRight = tacos.Length - fromLeft;
        Assert.True(fromLeft > 0 && fromRight > 0);

        // 1.5 s after the throw no taco has landed and influence is untouched; by 2.2 s all have
        // landed.
        Run(1.5f);
        Assert.Equal(tacos.Length, Scenes.TacosInFlight());
        Assert.Equal(50.0f, m_crowd.m_p2Influence);

        Run(0.7f);
        Assert.Equal(0, Scenes.TacosInFlight());
        // Each landed taco takes 5 to 10 from the other side, so two from the left lower p2 by 10
        // to 20.
        Assert.InRange(50.0f - m_crowd.m_p2Influence, 5.0f * fromLeft, 10.0f * fromLeft);
        Assert.InRange(50.0f - m_crowd.m_p1Influence, 5.0f * fromRight, 10.0f * fromRight);
    }

    [Fact]
    public void Wrestlers_SwayMoveInAttackByInfluenceAndMoveOut()
    {
        Load(1);
        Engine.Frame();
        // With all influence on player 1, player 1 is the one who attacks below.
        m_crowd.m_p1Influence = 100.0f;
        Quaternion sway = m_wrestlers.m_wrestlers.rotation;

        Assert.True(Run(3.0f, () => Plays("whoosh") == 1));
        Assert.NotEqual(sway, m_wrestlers.m_wrestlers.rotation);
        Assert.Contains(AudioSource.played, p => p.clip.name == "grunt" && p.volume == 2.0f);
        // On the whoosh frame both have moved in from -2 and 2 to -0.5 and 0.5; on the next,
        // player 1 sits at -0.5 plus its attack offset (0.5, 0.5), which is (0, 0.5).
        Assert.Equal(-0.5f, m_wrestlers.m_p1.localPosition.x, 2);
        Assert.Equal(0.5f, m_wrestlers.m_p2.localPosition.x, 2);
        Engine.Frame();
        Assert.Equal(0.0f, m_wrestlers.m_p1.localPosition.x, 2);
        Assert.Equal(0.5f, m_wrestlers.m_p1.localPosition.y, 2);

        Run(1.6f);
        Assert.Equal(-2.0f, m_wrestlers.m_p1.localPosition.x, 2);
        Assert.Equal(2.0f, m_wrestlers.m_p2.localPosition.x, 2);

        // Zero influence for player 1 hands the attack to player 2, who ends at 0.5 plus (-0.5,
        // 0.5), which is (0, 0.5), while player 1 holds -0.5.
        m_crowd.m_p1Influence = 0.0f;
        Assert.True(Run(3.0f, () => Plays("whoosh") == 2));
        Engine.Frame();
        Assert.Equal(0.0f, m_wrestlers.m_p2.localPosition.x, 2);
        Assert.Equal(0.5f, m_wrestlers.m_p2.localPosition.y, 2);
        Assert.Equal(-0.5f, m_wrestlers.m_p1.localPosition.x, 2);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void Win_EndsTheFightPlaysItOutAndReturnsToTheMenu(int winner)
    {
        Fight();
        // Rocking only the winner's stick lets that side win within 12 s of fighting.
        Assert.True(Run(12.0f, () => m_game.m_gameState == GameController.eGameState.END_SEQUENCE, winner == 1 ? "P1" : "P2"));
        Assert.Equal(winner, m_game.m_winner);

        Transform winning = winner == 1 ? m_wrestlers.m_p1 : m_wrestlers.m_p2;
        Transform losing = winner == 1 ? m_wrestlers.m_p2 : m_wrestlers.m_p1;
        Assert.True(Run(5.0f, () => Plays("defeated") == 1));
        // The winner ends at the other side's start, x 2 for player 1, and the loser at y 0.5.
        Assert.Equal(winner == 1 ? 2.0f : -2.0f, winning.localPosition.x, 2);
        Assert.Equal(0.5f, losing.localPosition.y, 2);

        Assert.True(Run(1.0f, () => m_game.m_gameState == GameController.eGameState.GAME_OVER));
        Assert.Equal(1, Plays("endDing"));
        Assert.True(m_game.m_winImage.enabled);
        Assert.Equal(winner == 1 ? "p1Win" : "p2Win", m_game.m_winImage.sprite.name);

        // The menu must not be back within 294 frames of GAME_OVER but must be within the next 12,
        // about 5 s in all.
        Assert.False(Run(4.9f, () => UnityEngine.Object.FindObjectOfType<Menu>() != null));
        Assert.True(Run(0.2f, () => UnityEngine.Object.FindObjectOfType<Menu>() != null));
    }

    [Fact]
    public void Swing_CountsOnlyPastNineTenthsTowardTheOppositeExtreme()
    {
        Fight();
        Run(1.0f, () =>
        {
            // Time.time % 0.1 flips every 0.05 s, about three frames, so the stick swings between
            // 0.89 and -0.89, just short of nine tenths.
            Input.SetAxis("P1", Time.time % 0.1f < 0.05f ? 0.89f : -0.89f);
            return false;
        });
        Assert.Equal(0.0f, Intensity());
        Assert.Equal(50.0f, m_crowd.m_p1Influence);

        // The first counted swing is up; a full swing down before it earns nothing.
        Input.SetAxis("P1", -1.0f);
        Engine.Frame();
        Assert.Equal(0.0f, Intensity());
        Input.SetAxis("P1", 1.0f);
        Engine.Frame();
        float swung = Intensity();
        Assert.True(swung > 0.9f);
        // A frame without a swing drains intensity; the full swing down that follows adds to it.
        Engine.Frame();
        Assert.True(Intensity() < swung);
        Input.SetAxis("P1", -1.0f);
        Engine.Frame();
        Assert.True(Intensity() > swung);

        // The attack stick starts toward the right.
        Input.SetAxis("P1Attack", -1.0f);
        Engine.Frame();
        Assert.Equal(0.0f, m_crowd.m_p1Attack);
        Input.SetAxis("P1Attack", 1.0f);
        Engine.Frame();
        Assert.True(m_crowd.m_p1Attack > 0.9f);
    }

    [Fact]
    public void IntensityAndAttack_DrainAndStayWithinZeroAndTheirMaximum()
    {
        Fight();
        Run(1.0f, null, "P1", "P1Attack");
        Assert.Equal(m_crowd.m_intensityMax, Intensity());
        Assert.Equal(m_crowd.m_attackMax, m_crowd.m_p1Attack);

        Input.SetAxis("P1", 0.0f);
        Input.SetAxis("P1Attack", 0.0f);
        Run(0.5f);
        // Idle, both drain into 2..3 after 0.5 s and reach exactly 0 after another second, never
        // going below.
        Assert.InRange(Intensity(), 2.0f, 3.0f);
        Assert.InRange(m_crowd.m_p1Attack, 2.0f, 3.0f);
        Run(1.0f);
        Assert.Equal(0.0f, Intensity());
        Assert.Equal(0.0f, m_crowd.m_p1Attack);
    }

    [Fact]
    public void Influence_RescalesToAHundredThenOnlyTheDifferenceInIntensityMovesIt()
    {
        Fight();
        m_crowd.m_p1Influence = 80.0f;
        m_crowd.m_p2Influence = 40.0f;
        Engine.Frame();
        // 80 and 40 sum to 120, so both scale by 100/120, giving 66.667 and 33.333.
        Assert.Equal(200.0f / 3.0f, m_crowd.m_p1Influence, 3);
        Assert.Equal(100.0f / 3.0f, m_crowd.m_p2Influence, 3);

        Run(1.0f, null, "P1", "P2");
        // Equal rocking gives both sides equal intensity, and at a sum of 100 only the difference
        // moves influence, so p1 stays put.
        Assert.Equal(200.0f / 3.0f, m_crowd.m_p1Influence, 3);

        // Below a hundred each side grows by its own intensity.
        m_crowd.m_p1Influence = 30.0f;
        m_crowd.m_p2Influence = 30.0f;
        Run(1.0f, null, "P1", "P2");
        Assert.True(m_crowd.m_p1Influence > 33.0f);
        Assert.Equal(m_crowd.m_p1Influence, m_crowd.m_p2Influence);
    }

    [Fact]
    public void GameOver_ActsOnlyWhileFightingOrEndingAndKeepsTheFirstWinner()
    {
        Load(1);
        Engine.Frame();
        m_game.GameOver(1);
        Assert.Equal(GameController.eGameState.COUNT_IN, m_game.m_gameState);
        Assert.Equal(0, m_game.m_winner);

        Run(3.1f);
        m_game.GameOver(2);
        Assert.Equal(GameController.eGameState.END_SEQUENCE, m_game.m_gameState);
        Assert.Equal(2, m_game.m_winner);
        Assert.Equal("p2Win", m_game.m_winImage.sprite.name);

        // Two more calls with another winner leave winner at 2, end in GAME_OVER and play endDing
        // once.
        m_game.GameOver(1);
        m_game.GameOver(1);
        Assert.Equal(GameController.eGameState.GAME_OVER, m_game.m_gameState);
        Assert.Equal(2, m_game.m_winner);
        Assert.Equal(1, Plays("endDing"));
    }
}
