/*
 * Starts Menu or Level1 on the simulated engine and checks GameManager and Sonman, which carry
 * over from one scene to the next. It covers single instances across loads, the first-start bonus,
 * saving and reloading progress, in-app purchases, ads, language, sound, the escape key, number
 * formatting and the Calcul stat formulas. Progress is written by running saveProgress and read
 * back by calling Game.Setup and starting Menu again.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class ManagerTests : Play
{
    [Fact]
    public void EachSceneGetsOneGameManagerAndOneSonManager()
    {
        var gm = Start("Level1");
        var son = Sonman.me;
        // Loading Menu from Level1 keeps the first GameManager and Sonman and leaves exactly one
        // of each.
        SceneManager.LoadScene("Menu");
        Host.Run(0.1f);
        Assert.Same(gm, GameManager.me);
        Assert.Same(son, Sonman.me);
        Assert.Equal(new[] { "GameManager" }, Object.FindObjectsOfType<GameManager>().Select(g => g.name));
        Assert.Equal(new[] { "SonManager" }, Object.FindObjectsOfType<Sonman>().Select(s => s.name));
    }

    [Fact]
    public void LoadSetupLoadsSetupBesideTheMenu()
    {
        Start("Menu");
        // Starting Menu also brings in an EventSystem while Menu stays the active scene.
        Assert.NotNull(Object.FindObjectOfType<EventSystem>());
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(Menu.me != null);
    }

    [Fact]
    public void FirstStartGivesTheFirstDayBonus()
    {
        var gm = Start("Menu");
        // An empty save gives level 0, pow 12, a 1200 gold bonus and 11200 money. The bonus popup
        // clone is gone 5 s later.
        Assert.Equal(0, gm.inlevel);
        Assert.Equal(12, gm.pow);
        Assert.Equal(1200, gm.gold_bonus);
        Assert.Equal(11200, gm.money);
        Assert.NotNull(GameObject.Find("gold_bonus(Clone)"));
        Host.Run(5);
        Assert.Null(GameObject.Find("gold_bonus(Clone)"));
    }

    [Fact]
    public void SavedProgressIsLoadedOnTheNextStart()
    {
        var gm = Start("Menu");
        gm.inlevel = 1;
        gm.lvl_star[1] = 2;
        gm.money = 777;
        gm.perso[2].igot = true;
        // StartCoroutine runs saveProgress to its first yield at once, before the engine is reset.
        gm.StartCoroutine("saveProgress");
        Game.Setup();
        gm = Start("Menu");
        Assert.Equal(1, gm.inlevel);
        Assert.Equal(new[] { 0, 2 }, gm.lvl_star);
        Assert.Equal(777, gm.money);
        // The reload gives no gold bonus this time, and only perso 2 is owned.
        Assert.Equal(0, gm.gold_bonus);
        Assert.Equal(new[] { false, false, true }, gm.perso.Select(p => p.igot));
    }

    [Fact]
    public void PurchasesUnlockWhatWasBought()
    {
        var gm = Start("Menu");
        Assert.True(gm._isInited);
        // Nine products are registered by the time Menu has started.
        Assert.Equal(9, AndroidInAppPurchaseManager.Client.Products.Count);
        // Result code 1 is not OK, so car.1 stays locked.
        gm.OnProductPurchased(new BillingResult(1, "cancelled", new GooglePurchaseTemplate { SKU = "car.1" }));
        Assert.DoesNotContain(gm.car, c => c.igot);
        // An OK purchase of car.1 unlocks car index 1 only.
        gm.OnProductPurchased(new BillingResult(BillingResult.OK, "bought", new GooglePurchaseTemplate { SKU = "car.1" }));
        Assert.Equal(new[] { false, true, false }, gm.car.Select(c => c.igot));
        Assert.DoesNotContain(gm.perso.Concat(gm.weapon), s => s.igot);
        // new.all unlocks every car, perso and weapon, sets money and gemme to 999999 and marks
        // the menu ready.
        gm.OnProductPurchased(new BillingResult(BillingResult.OK, "bought", new GooglePurchaseTemplate { SKU = "new.all" }));
        Assert.All(gm.car.Concat(gm.perso).Concat(gm.weapon), s => Assert.True(s.igot));
        Assert.Equal(999999, gm.money);
        Assert.Equal(999999, gm.gemme);
        Assert.True(Menu.me.ready);
    }

    [Fact]
    public void RewardedVideoGivesTheBonusAndAdsTakeTurns()
    {
        var gm = Start("Menu");
        // The game ships without a rewarded video id: none is loaded.
        Assert.False(gm.IsRewardedVideoAdReady);
        gm.adz_cycle();
        Assert.Equal(1, gm.pub_now);
        Game.Setup();
        Host.Play("Menu");
        // On a fresh engine the private admobVideo field gets an id by reflection before Host.Run
        // lets frames run, so a video is loaded and showing it adds 5000 money.
        typeof(GameManager).GetField("admobVideo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GameManager.me, "rewarded-video-id");
        Host.Run(0.1f);
        gm = GameManager.me;
        int money = gm.money;
        gm.ShowRewardVideo();
        Host.Run(0.1f);
        Assert.Equal(money + 5000, gm.money);
    }

    [Fact]
    public void DeviceLanguagePicksTheGameLanguage()
    {
        var ui = CultureInfo.CurrentUICulture;
        // fr-FR maps to Langue.Fr. The finally restores the thread's previous UI culture even if
        // the assertion fails.
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        try { Assert.Equal(Langue.Fr, Start("Menu").lang); }
        finally { CultureInfo.CurrentUICulture = ui; }
    }

    [Fact]
    public void SoundOptionSetsTheVolume()
    {
        var gm = Start("Menu");
        // Sound off sets GameManager's own AudioSource to volume 0, and sound on sets it to 0.444.
        gm.option_sound(false);
        Assert.Equal(0f, gm.gameObject.GetComponent<AudioSource>().volume);
        gm.option_sound(true);
        Assert.Equal(0.444f, gm.gameObject.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void EscapeEndsALevelOnceAndDoesNothingInMenu()
    {
        Start("Level1");
        Host.Run(2.5f);
        Host.Press("escape");
        // A second escape while the ending is up adds no second Ending.
        Host.Press("escape");
        Assert.Single(Object.FindObjectsOfType<Ending>());
        // The level's time, up at 3 s, no longer counts once the player has quit.
        Host.Run(1.5f);
        Assert.StartsWith("Good Game\n", Object.FindObjectOfType<Ending>().fin_score.text);
        Start("Menu");
        var hero = GameObject.Find("Hero");
        // In Menu, escape leaves the Hero object in place.
        Host.Press("escape");
        Host.Run(0.1f);
        Assert.Same(hero, GameObject.Find("Hero"));
    }

    [Fact]
    public void TxtIntShortensThousandsAndMillions()
    {
        var gm = Start("Menu");
        // 999 keeps its digits plus a trailing space, 1500 becomes 1.50 K and 2500000 becomes 2.50
        // M.
        Assert.Equal("999 ", gm.txt_int(999));
        Assert.Equal("1.50 K", gm.txt_int(1500));
        Assert.Equal("2.50 M", gm.txt_int(2500000));
    }

    [Fact]
    public void CalculFollowsPersoWeaponAndLevel()
    {
        var gm = Start("Menu");
        gm.inperso = 1;
        gm.inweapon = 1;
        // perso 1 has atk 1, def 2 and level 0.
        Assert.Equal(140, gm.Calcul(cc.Player_life));
        Assert.Equal(140, gm.life);
        Assert.Equal(88, gm.Calcul(cc.Player_dmg));
        // Boss_atk is 140 / 30, about 4.667, and Bot_atk is one more.
        Assert.Equal(140f / 30, gm.Calcul(cc.Boss_atk), 3);
        Assert.Equal(140f / 30 + 1, gm.Calcul(cc.Bot_atk), 3);
        // Boss and bot life are checked only as ranges in multiples of the damage 88: 25 to 49
        // times for the boss, 10 to 23 times for a bot.
        Assert.InRange(gm.Calcul(cc.Boss_Life), 88 * 25, 88 * 49);
        Assert.InRange(gm.Calcul(cc.Bot_life), 88 * 10, 88 * 23);
    }
}
