/*
 * Builds the menu and game scenes in code, adding each script and filling in its fields and button
 * listeners, and turns the current state into the text Host prints after each move.
 * Engine.LoadScene calls Menu and Game through Engine.Scenes. Both make their objects with the
 * helpers below, which take templates and everything under them out of the scene, so that only
 * instantiated copies get frame calls. Screen reads Engine.Objects, FootarManege.Rows and the
 * balls, and empties Engine.Console once it has printed it.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>Scene 0, the menu.</summary>
    public static void Menu()
    {
        // One Sound per name, each with a clip of the same name; only BG loops.
        var audio = Obj("AudioManager").AddComponent<AudioManager>();
        audio.sounds = "BG ButtonPress BlueBallColl BColl EmeyDade CubeBlast WhiteBallSelect ShooteBall RundomColl StarSelect".Split(' ')
            .Select(n => new Sound { name = n, clip = new AudioClip { name = n }, loop = n == "BG" }).ToArray();
        Obj("AdsManager").AddComponent<AdsManager>();
        var canvas = Obj("Canvas");
        var menu = canvas.AddComponent<ManageMenu>();
        menu.Logo = Obj("Logo", canvas);
        menu.Logo.AddComponent<Animator>();
        menu.Window = Obj("Window", canvas);
        menu.Window.AddComponent<Animator>();
        Btn("Play", menu.Window, menu.PlayBtn_press);
        Btn("NewGame", menu.Window, menu.NewGame_btnpress);
        menu.FreeStar_btn = Btn("FreeStar", menu.Window, menu.FreeStrar_btn);
        Btn("MoreApps", menu.Window, menu.MoreApp_btnPress);
        var settings = Obj("Settings", canvas).AddComponent<SettingWindows>();
        (settings.S_on, settings.S_off, settings.M_on, settings.M_off) = (Sprite("S_on"), Sprite("S_off"), Sprite("M_on"), Sprite("M_off"));
        settings.S_btn = Btn("Sound", settings.gameObject, settings.sound_Btn);
        settings.M_btn = Btn("Music", settings.gameObject, settings.music_Btn);
        // The menu's gift window is built the same way as the game's, by GiftStarWin.
        menu.GiftStarWindow = GiftStarWin(canvas);
    }

    /// <summary>Scene 1, the game.</summary>
    public static void Game()
    {
        // One template serves as every effect field below; it only needs a SpriteRenderer.
        var effect = Prefab("Effect", "Untagged");
        effect.AddComponent<SpriteRenderer>();
        var floor = Obj("Floor");
        floor.AddComponent<Collider2D>();
        // The game script sits on the floor object, whose collider Hit finds by the name Floor.
        var game = floor.AddComponent<FootarManege>();
        game.Speed = 400;
        (game.color1, game.color2, game.color3, game.color4, game.color5) = (Colors[0], Colors[1], Colors[2], Colors[3], Colors[4]);
        // Ball templates have a Rigidbody2D, Collider2D and SpriteRenderer; their copies in the
        // scene are what Host.Balls lists.
        game.Ball = Ball("Ball", "Ball");
        var control = game.Ball.AddComponent<GameControll>();
        control.DisEmey = control.DisPlus = effect;
        game.FireBall = Ball("FireBall", "FireBall");
        game.FireBall.AddComponent<FireBallManage>().Bomm = effect;
        game.BrickBall = Ball("BrickBall", "Untagged");
        game.BrickBall.AddComponent<BrickBallManage>().Bomm = effect;
        // Templates made with trigger true get a trigger collider, so Hit sends them trigger
        // messages instead of collision ones.
        game.RundomBall = Prefab("RundomBall", "DBall", true);
        var turn = Obj("PosShoote", game.RundomBall);
        // Turned -90 degrees about x, the child's forward (0, 0, 1) becomes (0, 1, 0), straight
        // up.
        turn.transform.localRotation = Quaternion.AngleAxis(-90, new Vector3(1, 0, 0));
        game.RundomBall.AddComponent<RoundemShoote>().PosShoote = turn;
        game.star = Prefab("Star", "Star", true);
        game.star.AddComponent<Star>().StarDis = effect;
        game.Row = Prefab("Row", "Untagged");
        game.Emey = Prefab("Emey", "Dusman");
        game.Emey.AddComponent<Collider2D>();
        game.Emey.AddComponent<SpriteRenderer>();
        game.Emey.AddComponent<Animator>();
        // Each copy of the enemy template has a Text child with a TextMesh; Screen prints its text
        // and colour number for that row entry.
        var number = Obj("Text", game.Emey);
        number.AddComponent<TextMesh>();
        number.AddComponent<Animator>();
        game.PlushBall = Prefab("PlushBall", "PB", true);
        game.BouncBall = Prefab("BouncBall", "BouncBoll", true);
        game.BouncBall.AddComponent<BouncyManage>().color = new Color(0.3f, 1, 1, 1);
        // Heandler and Spawn hang under Ballpostion, so they start at its position, y = -3.923.
        game.Ballpostion = Obj("Ballpostion").transform;
        game.Ballpostion.position = new Vector3(0, -3.923f, 0);
        game.Heandler = Obj("Heandler", game.Ballpostion.gameObject);
        game.Heandler.AddComponent<RotationHendler>().speed = 10;
        game.Spawn = Obj("Spawn", game.Heandler).transform;
        // Turned 90 degrees about y, Spawn's forward (0, 0, 1) becomes (1, 0, 0) before Heandler's
        // own rotation is applied.
        game.Spawn.localRotation = Quaternion.AngleAxis(90, new Vector3(0, 1, 0));
        // BallCount is a root object outside the canvas; Screen prints it from its TextMesh.
        game.Balltext = Obj("BallCount").AddComponent<TextMesh>();
        game.FireBallPo = Obj("FireBallPo");
        game.BrickBallPo = Obj("BrickBallPo");
        // Hit finds this object by the name Wall.
        var wall = Obj("Wall");
        wall.AddComponent<Collider2D>();
        wall.AddComponent<WallManagement>();

        var canvas = Obj("Canvas");
        game.Startext = Label("Stars", canvas);
        game.Scoretext = Label("Score", canvas);
        game.BestScoretext = Label("BestScore", canvas);
        game.BoxCallText = Label("HitCount", canvas);
        Btn("Pause", canvas, game.Puase_Btn);
        game.SpeedUp_btn = Btn("SpeedUp", canvas, game.SpeedBtnPress);
        game.FireBall_btn = Btn("FireBall", canvas, game.FireBall_btnPress);
        game.BrickBall_btn = Btn("BrickBall", canvas, game.BrickBall_btnPress);
        // No game field keeps this gift window.
        GiftStarWin(canvas);

        var pause = Window("PuaseWindow", canvas).AddComponent<PuaseWindow>();
        Btn("Continue", pause.gameObject, pause.Counti);
        Btn("Replay", pause.gameObject, pause.Replay);
        Btn("Home", pause.gameObject, pause.Home);
        Btn("FreeLife", pause.gameObject, pause.Free_Life_btn);
        game.PuaseWindw = pause.gameObject;

        var fire = UseWindow("FireBallWindow", canvas);
        var brick = UseWindow("BrickBallWindow", canvas);
        // Both windows share their buttons: each FireBtn is the fire window's Use button and each
        // BrickBallBtn the brick window's, so two buttons are named Use and Click takes the first
        // active one.
        fire.FireBtn = brick.FireBtn = Btn("Use", fire.gameObject, fire.Use30StarBtn_press);
        fire.BrickBallBtn = brick.BrickBallBtn = Btn("Use", brick.gameObject, brick.Use30StarBtnForBrickBall_press);
        (game.FireBallWindow, game.BrickBallWindow) = (fire.gameObject, brick.gameObject);

        var clear = Window("ClearScreen", canvas);
        var clearAnimation = clear.GetComponent<Animator>();
        // Showing the window with SetActive plays ClearScreen, and one second later the animator
        // sends Desble to its scripts.
        clearAnimation.defaultState = "ClearScreen";
        clearAnimation.events.Add(("ClearScreen", 1, "Desble"));
        clear.AddComponent<ClearScreen>();
        game.ClearScreenPopup = clear;

        var loss = Window("LastPopup", canvas).AddComponent<Losswindow>();
        loss.DisOBJ = loss.DisPB = loss.DisStar = effect;
        loss.ClearMessage = clear;
        Btn("Use30", loss.gameObject, loss.Use30);
        Btn("Retry", loss.gameObject, loss.Retry_btnPress);
        // Menu calls a GameControll added to the loss window itself, apart from the one on the
        // Ball template.
        Btn("Menu", loss.gameObject, loss.gameObject.AddComponent<GameControll>().Retry_btn_press);
        game.LastPopup = loss.gameObject;
    }

    static GameObject Obj(string name, GameObject parent = null)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform, false);
        // A new GameObject joins the scene at once; a child of a template is taken out again, so
        // whole templates stay out of the frame loop. Text under Emey is removed, for example,
        // while Logo under Canvas stays.
        return parent == null || Engine.Objects.Contains(parent) ? g : Engine.Prefab(g);
    }

    static GameObject Prefab(string name, string tag, bool trigger = false)
    {
        // The tag is set before the template leaves the scene, so every copy carries it.
        var g = Engine.Prefab(new GameObject(name) { tag = tag });
        if (trigger)
            g.AddComponent<Collider2D>().isTrigger = true;
        return g;
    }

    static GameObject Ball(string name, string tag)
    {
        var g = Prefab(name, tag);
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Collider2D>();
        g.AddComponent<SpriteRenderer>();
        return g;
    }

    static Sprite Sprite(string name) => new Sprite { name = name };

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    static Button Btn(string name, GameObject parent, Action onClick)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject Window(string name, GameObject parent)
    {
        var g = Obj(name, parent);
        g.AddComponent<Animator>();
        // Windows start hidden; showing one later with SetActive plays its animator's default
        // state, if it has one.
        g.SetActive(false);
        return g;
    }

    static GameObject GiftStarWin(GameObject canvas)
    {
        var window = Window("GiftStarWin", canvas);
        var gift = window.AddComponent<GiftStarwin>();
        // Half a second after CloseGiftStarWin starts, CloseGiftStarwin is sent to the window's
        // scripts.
        window.GetComponent<Animator>().events.Add(("CloseGiftStarWin", 0.5f, "CloseGiftStarwin"));
        Btn("Ok", window, gift.Ok_btn_press);
        return window;
    }

    static FireUseWindow UseWindow(string name, GameObject canvas)
    {
        var window = Window(name, canvas);
        // Half a second after CloseFireBalluseWindow starts, DeActive is sent to the window's
        // scripts.
        window.GetComponent<Animator>().events.Add(("CloseFireBalluseWindow", 0.5f, "DeActive"));
        var use = window.AddComponent<FireUseWindow>();
        Btn("Watch", window, use.WatchVideobtn_press);
        Btn("Close", window, use.close);
        return use;
    }

    /// <summary>The screen as text: texts, windows, rows, balls, the arrow and what the console printed.</summary>
    public static string Screen()
    {
        var s = new StringBuilder("scene " + Engine.Scene + "\n");
        // Rows and everything under them are left out here and listed per row below.
        var shown = Engine.Objects.Where(g => g.activeInHierarchy && !InRow(g.transform)).ToList();
        foreach (var g in shown)
        {
            // A UI Text is read first, else a TextMesh; objects with neither print no line.
            var text = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text;
            if (text != null)
                s.Append("  ").Append(g.name).Append(": ").Append(text).Append('\n');
        }
        // Buttons are grouped by their parent, which Btn always sets, so each line is one window
        // or the canvas, such as [PuaseWindow] Continue Replay Home FreeLife.
        foreach (var window in shown.Where(g => g.GetComponent<Button>() != null).GroupBy(g => g.transform.parent.gameObject))
        {
            s.Append("  [").Append(window.Key.name).Append("]");
            // A button shows its sprite name in brackets if it has one, and (off) when it is not
            // interactable.
            foreach (var b in window.Select(g => g.GetComponent<Button>()))
                s.Append(' ').Append(b.gameObject.name).Append(b.image.sprite == null ? "" : "(" + b.image.sprite.name + ")").Append(b.interactable ? "" : "(off)");
            s.Append('\n');
        }
        var animations = shown.Where(g => g.GetComponent<Animator>()?.state != null).Select(g => g.name + " " + g.GetComponent<Animator>().state);
        if (animations.Any())
            s.Append("  animations: ").Append(string.Join(", ", animations)).Append('\n');
        // Row indexes keep their place, so a row removed from the scene is skipped without
        // renumbering the rest.
        for (int i = 0; i < FootarManege.Rows.Count; i++)
        {
            if (!Engine.Objects.Contains(FootarManege.Rows[i]))
                continue;
            var row = FootarManege.Rows[i].transform;
            s.Append($"  r{i} y={row.position.y:0.000}:");
            for (int j = 0; j < row.childCount; j++)
            {
                var c = row.GetChild(j);
                // IndexOf gives -1 for a colour not in Colors and for a child with no
                // SpriteRenderer, so those show as c0; Colors[2] shows as c3.
                var color = Array.IndexOf(Colors, c.GetComponent<SpriteRenderer>()?.color ?? default) + 1;
                // Only children with a Text child show a number and colour; others show just their
                // tag and x.
                s.Append($" r{i}.{j} {c.tag}{(c.Find("Text") == null ? "" : " " + c.Find("Text").GetComponent<TextMesh>().text + " c" + color)} x={c.position.x:0.00};");
            }
            s.Append('\n');
        }
        foreach (var ball in Balls())
        {
            var v = ball.GetComponent<Rigidbody2D>().velocity;
            s.Append($"  {Id(ball)} {ball.tag} at ({ball.transform.position.x:0.00}, {ball.transform.position.y:0.00}) v=({v.x:0.00}, {v.y:0.00})\n");
        }
        // Find returns only an active Heandler, so the arrow line appears only in the game scene.
        var arrow = GameObject.Find("Heandler");
        if (arrow != null)
            s.Append($"  arrow {2 * Math.Atan2(arrow.transform.rotation.z, arrow.transform.rotation.w) * 180 / Math.PI:0}°\n");
        foreach (var line in Engine.Console)
            s.Append("  > ").Append(line).Append('\n');
        // Emptied after printing, so each console line is shown once.
        Engine.Console.Clear();
        return s.ToString();
    }

    /// <summary>
    /// True when t or any of its ancestors is one of the rows.
    /// </summary>
    static bool InRow(Transform t) => t != null && (FootarManege.Rows.Contains(t.gameObject) || InRow(t.parent));
}
