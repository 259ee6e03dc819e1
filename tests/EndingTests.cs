/*
 * Plays Level1 on the simulated clock and checks the ending screen that the Ending behaviour
 * brings up. It checks the score text, the rewards and progress written into GameManager and the
 * save, the row of stars, and the Retry, change_scene and doatk entry points. End finds the one
 * active Ending, and Stars reads which objects of its GStar group are themselves active, so both
 * only mean something once the level has ended, by time running out or by escape.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EndingTests : Play
{
    /// <summary>
    /// Gives null when no active Ending exists, which the restart test uses to see that the screen
    /// has closed.
    /// </summary>
    static Ending End => Object.FindObjectOfType<Ending>();
    /// <summary>
    /// Uses activeSelf, so a star counts as shown even if a parent is inactive.
    /// </summary>
    static bool[] Stars => End.GStar.group.Select(s => s.activeSelf).ToArray();

    [Fact]
    public void LevelWonOnTimeIsScoredRewardedAndSaved()
    {
        var gm = Start("Level1");
        // At 3.1 simulated seconds the level is already over, and the HUD, inventory, bot and
        // every GameController-tagged object are gone.
        Host.Run(3.1f);
        // heal: perso 0 has def 1 and level 0.
        Assert.Equal(30, gm.life);
        Assert.Null(GameObject.Find("HUD"));
        Assert.Null(GameObject.Find("Inventory"));
        Assert.Null(GameObject.Find("Bot1Root"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("GameController"));
        // Three more seconds let the ending fill in its score text.
        Host.Run(3);
        Assert.StartsWith("You Win\nLevel 0\nTime ", End.fin_score.text);
        Assert.EndsWith("\n50\nBest: 0", End.fin_score.text);
        Assert.Contains("\nTime 25:", End.fin_score.text);
        // 11250 is 50 above the 11200 that a first start leaves, the same 50 shown as the score.
        Assert.Equal(11250, gm.money);
        Assert.Equal(150, gm.gemme);
        Assert.Equal(new[] { 50, 0 }, gm.lvl);
        Assert.Equal(1, gm.inlevel);
        Assert.Equal(new[] { true, false, false, false, false }, Stars);
        // The save also holds inlevel 1, so the win outlives a restart.
        Assert.Equal(1, ES2.Load<int>("inlevel?encrypt=true&password=SAVE_PASSWORD_B"));
    }

    [Fact]
    public void LevelLostWhenThePlayerIsDeadAtTheEndKeepsTheLevel()
    {
        var gm = Start("Level1");
        // A dead player at the end turns the result into a loss: inlevel stays 0 and no star is
        // stored or shown.
        easy.me.scriptplayer.dead = true;
        Host.Run(6);
        Assert.StartsWith("Good Game\n", End.fin_score.text);
        Assert.Equal(0, gm.inlevel);
        Assert.Equal(new[] { 0, 0 }, gm.lvl_star);
        Assert.DoesNotContain(true, Stars);
    }

    [Fact]
    public void StarsAreThoseOfTheLevelWonWhenInlevelHasComeRound()
    {
        var gm = Start("Level1");
        // With inlevel pushed to 2 and one star already stored for level 0, the win raises
        // lvl_star[0] to 2 and shows two stars.
        gm.inlevel = 2;
        gm.lvl_star[0] = 1;
        Host.Run(6);
        Assert.Equal(new[] { 2, 0 }, gm.lvl_star);
        Assert.Equal(new[] { true, true, false, false, false }, Stars);
    }

    [Fact]
    public void RetryIsIgnoredAtFirstThenReloadsTheLevel()
    {
        Start("Level1");
        var level = easy.me;
        Host.Press("escape");
        // Retry and change_scene 1.2 s after escape still leave the same level object in place.
        Host.Run(1.2f);
        End.Retry();
        End.change_scene();
        Host.Run(0.1f);
        Assert.Same(level, easy.me);
        // After a further 1.5 s, Retry reloads Level1, which gives a new easy.me.
        Host.Run(1.5f);
        End.Retry();
        Host.Run(0.1f);
        Assert.NotSame(level, easy.me);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RetryWithoutRestartGivesTheLevelBackAndMenuLeavesIt()
    {
        Start("Level1");
        easy.me.car.GetComponentInChildren<info>().dead = true;
        Host.Press("escape");
        Host.Run(3);
        // With restart_level off, Retry closes the ending and restores the level in place instead
        // of reloading: the HUD is back, isfinish is false and no info is dead.
        End.restart_level = false;
        End.Retry();
        Host.Run(0.1f);
        Assert.Null(End);
        Assert.NotNull(GameObject.Find("HUD"));
        Assert.False(easy.me.isfinish);
        Assert.DoesNotContain(easy.me.car.GetComponentsInChildren<info>(), i => i.dead);
        Host.Press("escape");
        Host.Run(3);
        // A second escape ends the level again, and change_scene now leads to Menu.
        End.change_scene();
        Host.Run(0.1f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DoatkRaisesOnatkWithItsNumber()
    {
        Start("Level1");
        Host.Press("escape");
        Host.Run(0.1f);
        int heard = 0;
        Ending.FastEvent listen = n => heard = n;
        Ending.onatk += listen;
        // SendMessage reaches doatk through the stub's dispatch with 7 as its argument. onatk is
        // static and outlives this engine, so the listener is removed right after.
        End.gameObject.SendMessage("doatk", 7);
        Ending.onatk -= listen;
        Assert.Equal(7, heard);
    }
}
