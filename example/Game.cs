using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the Unity editor's scenes and prefabs would hold, built in code. Blank materials, sprites and
/// textures stand in for the art. The example and the tests both start from Setup.
/// </summary>
public static class Game
{
    /// <summary>
    /// A fresh engine with the game's prefabs and scenes registered.
    /// </summary>
    public static void Setup()
    {
        // Reset comes first so that a second call to Setup starts from an empty engine rather than
        // adding to the previous call's objects and registrations.
        Host.Reset();
        Host.Prefab("GameManager", () =>
        {
            var go = new GameObject("GameManager");
            go.AddComponent<AudioSource>();
            var gm = go.AddComponent<GameManager>();
            gm.car = new List<GameManager.Stuff> { Stuff("Buggy", 1, 2, 3, 1), Stuff("Truck", 3, 3, 1, 2), Stuff("Racer", 2, 1, 4, 3) };
            gm.perso = new List<GameManager.Stuff> { Stuff("Knight", 2, 1, 3, 1), Stuff("Archer", 1, 2, 2, 4), Stuff("Mage", 4, 1, 2, 2) };
            gm.weapon = new List<GameManager.Stuff> { Stuff("Sword", 2, 1, 1, 1), Stuff("Bow", 3, 1, 2, 1) };
            gm.lvl = new List<int> { 0, 0 };
            gm.lvl_star = new List<int> { 0, 0 };
            gm.LevelTable = new[] { "Level1", "Level2" };
            gm.pub_type = new List<Adztype> { Adztype.admob, Adztype.charboost };
            gm.custom_skin = new List<int> { 0, 0, 0 };
            gm.inapp = gm.draw_bonus = gm.can_quit = true;
            return go;
        });
        Host.Prefab("SonManager", () =>
        {
            var go = new GameObject("SonManager");
            go.AddComponent<Sonman>();
            // The prefab is saved inactive, and Host.Copy copies activeSelf, so each clone of it
            // also starts inactive.
            go.SetActive(false);
            return go;
        });
        Host.Prefab("gold_bonus", () => new GameObject("gold_bonus"));
        Host.Prefab("Ending", EndScreen);
        Host.Scene("Menu", MenuScene);
        Host.Scene("Setup", () => new GameObject("EventSystem").AddComponent<EventSystem>());
        Host.Scene("Level1", () => LevelScene(3));
        Host.Scene("Level2", () => LevelScene(4));
    }

    /// <summary>
    /// Every item made here gets 100 as its fourth constructor argument, null as its sixth and
    /// false as its last; only the name and the four numbers vary.
    /// </summary>
    static GameManager.Stuff Stuff(string name, int atk, int def, int speed, int nitro) =>
        new GameManager.Stuff(atk, def, speed, 100, nitro, null, name, false);

    static GameObject Child(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        // With no parent the object is a scene root; with one it joins that transform's children,
        // which is where Animator.GetBoneTransform looks for bones.
        go.transform.parent = parent?.transform;
        return go;
    }

    /// <summary>
    /// Makes count objects named after their index: Blank&lt;Material&gt;("Skin", 3) gives Skin0,
    /// Skin1 and Skin2.
    /// </summary>
    static T[] Blank<T>(string name, int count) where T : Object, new() =>
        Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();

    /// <summary>
    /// easy.finish instantiates this prefab through Resources.Load. Host.Clone remaps the
    /// references set below to the copy's own children and components, so the clone's fields do not
    /// point back at the prefab.
    /// </summary>
    static GameObject EndScreen()
    {
        var go = new GameObject("Ending");
        go.AddComponent<Canvas>();
        var end = go.AddComponent<Ending>();
        end.menu = Child("EndMenu", go);
        end.fin_score = Child("Score", go).AddComponent<Text>();
        end.GStar = Child("Stars", go).AddComponent<GroupUi>();
        // Five stars, all hidden; GroupUi.change(n) then shows the first n, so change(3) shows
        // Star1 to Star3.
        end.GStar.group = Enumerable.Range(1, 5).Select(i =>
        {
            var star = Child("Star" + i, end.GStar.gameObject);
            star.AddComponent<Text>().text = "Star" + i;
            star.SetActive(false);
            return star;
        }).ToArray();
        end.Audio_star = go.AddComponent<AudioSource>();
        end.son_win = go.AddComponent<AudioSource>();
        end.son_los = go.AddComponent<AudioSource>();
        end.txt_level = end.txt_score = end.SuperStar = end.destroy_boss = end.destroy_gameController = true;
        end.wait = 1;
        end.Random_Bonus = new Vector2(10, 50);
        end.ilvl = 1;
        return go;
    }

    static void MenuScene()
    {
        new GameObject("Check").AddComponent<CheckGameManager>();
        var menu = new GameObject("Menu");
        menu.AddComponent<LoadSetup>();
        menu.AddComponent<Menu>();
        var hero = new GameObject("Hero");
        var look = hero.AddComponent<ChangeLook>();
        Child("Body", hero).AddComponent<SkinnedMeshRenderer>();
        look.mat = Blank<Material>("Skin", 3);
        look.head = Child("Head", hero);
        look.obj_mask = Enumerable.Range(0, 4).Select(i => Host.Asset(() => new GameObject("Mask" + i))).ToArray();
        look.img = Child("Portrait", hero).AddComponent<Image>();
        look.spr = Blank<Sprite>("Portrait", 3);
        look.inperso = true;
        new GameObject("Play").AddComponent<btplay>().number = 1;
    }

    static void LevelScene(int seconds)
    {
        new GameObject("Check").AddComponent<CheckGameManager>();
        var player = new GameObject("Player");
        var anim = player.AddComponent<Animator>();
        var alive = player.AddComponent<info>();
        alive.meca = anim;
        // Without this child named Head, Animator.GetBoneTransform(HumanBodyBones.Head) would fall
        // back to the player's own transform; Ikpos below asks for the same bone.
        Child(HumanBodyBones.Head.ToString(), player);
        var look = player.AddComponent<ChangeLook>();
        Child("Body", player).AddComponent<SkinnedMeshRenderer>();
        look.bylevel = true;
        look.meca = anim;
        look.Ikpos = HumanBodyBones.Head;
        look.Ikobj = Host.Asset(() => new GameObject("Helmet"));
        look.mat = Blank<Material>("Skin", 3);
        look.mesh = new Mesh("Height", "Belly", "Chest", "Arms");
        var hud = new GameObject("HUD");
        hud.AddComponent<Canvas>();
        Child("Info", hud).AddComponent<Text>().text = "HUD";
        look.Root = Child("Sliders", hud);
        var template = Child("SliderTemplate", hud);
        look.slide = template.AddComponent<Slider>();
        Child("Label", template).AddComponent<Text>();
        template.SetActive(false);

        var level = new GameObject("Level").AddComponent<easy>();
        // easy.Start invokes ffinish after this many seconds. Level1 therefore ends by time after
        // 3 s, which is 150 frames of Host's 0.02 s step, and Level2 after 4 s, or 200 frames,
        // unless finish ran earlier.
        level.invoke_finish = seconds;
        level.scriptplayer = alive;
        level.car = new GameObject("Car");
        Child("Wheel", level.car).AddComponent<info>();
        Child("Engine", level.car).AddComponent<info>();
        level.inpot = new List<GameManager.Stuff> { new GameManager.Stuff { name = "Coin", score = 20 }, new GameManager.Stuff { name = "Gem", score = 30 } };
        for (int i = 1; i <= 2; i++)
        {
            Child("Bot" + i, new GameObject("Bot" + i + "Root")).AddComponent<info>().bot = true;
        }
        // The countdown is independent of invoke_finish: starting from 30 s, it has about 27 s
        // left when Level1 ends after 3 s.
        new GameObject("Timer").AddComponent<CountdownTimer>().m_seconds = 30;
        new GameObject("Inventory").AddComponent<invo>();
        new GameObject("Spawner").tag = "GameController";
    }
}
