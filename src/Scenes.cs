/*
 * Builds the game in code and starts it. Open resets the player with a build list of six named
 * scenes and makes the scene and sound managers, which survive every load. It then loads the scene
 * asked for, by build index or name, and runs one frame, after which Main hands control to the
 * player's command loop. Each scene method creates that scene's objects, sets their fields and
 * wires button listeners through the helpers at the end.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: the build list, and one method per scene that creates its objects as the scene file would.
/// </summary>
public static class Scenes
{
    static void Main(string[] args)
    {
        Open(args.Length > 0 ? args[0] : "0");
        Player.Play();
    }

    /// <summary>
    /// Like pressing Play on a scene (name or build index): the managers are created once, then the scene,
    /// then its first frame runs.
    /// </summary>
    public static void Open(string scene)
    {
        // Boot marks every object of an earlier Open destroyed and resets time, so each call
        // starts a fresh game. The array order gives the build indexes, 0 for タイトル up to 5 for
        // ゲームシステム.
        Player.Boot(new (string, System.Action)[] { ("タイトル", タイトル), ("説明", 説明), ("ローディング", ローディング), ("ゲームプレイ", ゲームプレイ), ("リザルト", リザルト), ("ゲームシステム", ゲームシステム) });
        // Notes.count is static and Boot leaves it alone, so it is zeroed here.
        Notes.count = 0;
        var sm = new GameObject("シーンマネージャー");
        sm.AddComponent<SceneManager>();
        GameObject.DontDestroyOnLoad(sm);
        var som = new GameObject("サウンドマネージャー");
        som.AddComponent<SoundManager>().audioList = Enumerable.Range(0, 9).Select(i => new AudioClip { name = "clip " + i }).ToArray();
        for (int i = 0; i < 3; i++)
        {
            som.AddComponent<AudioSource>();
        }
        GameObject.DontDestroyOnLoad(som);
        int index;
        // A number is a build index, so "0" opens タイトル. An index outside 0 to 5 becomes its own
        // digits as a name and is logged as not in the build list; any other text is taken as a
        // scene name.
        if (int.TryParse(scene, out index))
        {
            Application.LoadLevel(index);
        }
        else
        {
            Application.LoadLevel(scene);
        }
        // If LoadLevel logged an error, nothing is stored, Load returns at once and only the two
        // managers exist.
        Player.Load();
        Player.Frame();
    }

    static void タイトル()
    {
        Button(Ui("canvas", null), "button", new GameObject("Title").AddComponent<Title>().PushButton);
    }

    static void 説明()
    {
        Button(Ui("canvas", null), "button", new GameObject("Setumei").AddComponent<Setumei>().PushButton);
    }

    static void ローディング()
    {
        new GameObject("Loading").AddComponent<Loading>();
        Ui<Text>("tenten", Ui("canvas", null)).gameObject.AddComponent<Tenten>().interval = 0.7f;
    }

    static void ゲームプレイ()
    {
        var canvas = Ui("canvas", null);
        var gp = new GameObject("GamePlay").AddComponent<GamePlay>();
        gp.point = 1;
        gp.hate = 10;
        gp.penalty = 5;
        gp.onryoSlider = Slider(canvas, "onryoSlider", 0, 100, 30);
        gp.scoreSlider = Slider(canvas, "scoreSlider", -100, 100, 0);
        gp.hateSlider = Slider(canvas, "hateSlider", 0, 100, 0);
        // The pitch handle stands at the slider's value in the canvas' height, where the notes fly.
        gp.onteiSlider = Slider(canvas, "onteiSlider", 0, 300, 0);
        // The handle made below sits at x 0 inside this slider, so 200 here puts it at x 200 in
        // the canvas.
        gp.onteiSlider.transform.localPosition = new Vector3(200, 0, 0);
        var handle = Ui<OnteiHandle>("handle", gp.onteiSlider.transform);
        handle.gp = gp;
        // A 40 by 40 box against the notes' 20 by 20 means a note touches the handle once both
        // centres are under 30 apart in x and in y.
        handle.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(40, 40);
        gp.onteiSlider.handleRect = (RectTransform)handle.transform;
        // handleRect has to be set first: this value then moves the handle to local y 150, world
        // (200, 150), level with the guide's y of 150.
        gp.onteiSlider.value = 150;

        // The friend walks from 0 and turns 112 past it, 12 past the door.
        gp.friend = new GameObject("friend").AddComponent<Friend>();
        gp.friend.friendWalk = gp.friend.transform;
        gp.friend.friendSpeed = 50;
        gp.friend.returnDistance = 112;
        gp.door = gp.friend.door = new GameObject("door").AddComponent<OpenDoor>();
        gp.door.transform.localPosition = new Vector3(100, 0, 0);
        gp.door.openlimit = 90;
        gp.playerAni = new GameObject("playerAni").AddComponent<Animator>();
        gp.gameover = Ui<Text>("gameover", canvas);
        gp.gameover.text = "GAME OVER";
        // Disabled, not deactivated: the object stays findable, while the printout skips the text
        // until it is enabled.
        gp.gameover.enabled = false;
        // Hidden objects are inactive, so GameObject.Find, the click command and the printout pass
        // them over until they are activated.
        gp.btn = Hidden(Ui<Button>("btn", canvas));
        gp.btn.onClick.AddListener(gp.PushButton);
        gp.asioto = gp.friend.asioto = Hidden(Ui<Image>("asioto", canvas));
        gp.drink = Hidden(Ui<Image>("drink", canvas));
        gp.toire = Hidden(Ui<Image>("toire", canvas));
        gp.pena = Hidden(Ui<Image>("pena", canvas));

        // Notes fly right from the guide and pass the handle 400 to the right of it.
        var guide = Ui<Guide>("guide", canvas, -200, 150);
        guide.canvas = canvas;
        guide.interval = 1;
        guide.zyougen = Ui("zyougen", canvas, -200, 250);
        guide.kagen = Ui("kagen", canvas, -200, 50);
        guide.changeDistance = 2;
        guide.changRandomTime = 30;
        // Prefab takes the object out of the scene, so it never updates or collides; only its
        // clones made by Instantiate do.
        guide.notes = Player.Prefab("notes");
        guide.notes.AddComponent<RectTransform>();
        var notes = guide.notes.AddComponent<Notes>();
        notes.speed = 200;
        // At speed 200 a note covers the 400 to the handle in 2 seconds, and 500 in 2.5.
        notes.distance = 500;
        guide.notes.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
    }

    static void リザルト()
    {
        var canvas = Ui("canvas", null);
        var r = new GameObject("result").AddComponent<result>();
        r.tx = Ui<Text>("tx", canvas);
        r.score = Ui<Text>("score", canvas);
        Button(canvas, "button", r.PushButton);
    }

    static void ゲームシステム()
    {
        var canvas = Ui("canvas", null);
        var gs = new GameObject("GameSystem").AddComponent<GameSystem>();
        gs.controlSlider = Slider(canvas, "controlSlider", 0, 100, 0);
        gs.scoreSlider = Slider(canvas, "scoreSlider", 0, 100, 0);
        gs.hateSlider = Slider(canvas, "hateSlider", 0, 100, 0);
        gs.upScoreV = 2;
        gs.upHateV = 10;
        gs.SupScoreV = 1;
        gs.SupHateV = 5;
        gs.penalty = 5;
        gs.ongaku = new GameObject("ongaku").AddComponent<AudioSource>();
        gs.ongaku.clip = new AudioClip { name = "ongaku" };
        gs.ongaku.loop = true;
        gs.ongaku.Play();
        new GameObject("CangeScenes").AddComponent<CangeScenes>().nextScene = 0;
    }

    static RectTransform Ui(string name, Transform parent, float x = 0, float y = 0)
    {
        var rt = new GameObject(name).AddComponent<RectTransform>();
        rt.SetParent(parent, false);
        rt.localPosition = new Vector3(x, y, 0);
        return rt;
    }

    static T Ui<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component, new()
    {
        return Ui(name, parent, x, y).gameObject.AddComponent<T>();
    }

    static T Hidden<T>(T c) where T : Component
    {
        c.gameObject.SetActive(false);
        return c;
    }

    static Slider Slider(Transform canvas, string name, float min, float max, float value)
    {
        var s = Ui<Slider>(name, canvas);
        // The range goes in before the value because value is clamped to it: with the default
        // range of 0 to 1, a start of 30 would end as 1.
        s.minValue = min;
        s.maxValue = max;
        s.value = value;
        return s;
    }

    static void Button(Transform canvas, string name, System.Action push)
    {
        Ui<Button>(name, canvas).onClick.AddListener(push);
    }
}
