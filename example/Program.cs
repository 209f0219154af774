// The start: does Unity's part for the game. It builds the scene in code, runs the frames on the
// stand-in's game clock, hands typed commands to the handlers that the scene's buttons and fields
// call, and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using BoxGame;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The help text, printed for a command that no case of Run matches and after any exception a
    /// command throws; the first word of each entry is the case it reaches.
    /// </summary>
    public const string Commands = "commands: local | computer | size N | icon 1|2 N | easy | hard | name 1|2 TEXT | back | start\n"
                                 + "          line H_r_c | line V_r_c | home | more | closemore | open NAME | rate | share | quit";

    public static void Main()
    {
        // The scene must exist before the first frame, because that frame marks the scene loaded
        // and only then calls Awake and Start on the active behaviours.
        BuildScene();
        Host.RunUntilIdle();
        PrintScreen();
        string command;
        // The loop ends at the end of input, when ReadLine gives null, or when Run returns false
        // for "quit".
        while ((command = Console.ReadLine()) != null && Run(command))
        {
        }
    }

    // what the game's scene holds, with only the home panel showing
    public static void BuildScene()
    {
        // Clearing the host first lets BuildScene run again on an empty scene instead of adding to
        // the old one.
        Host.Reset();
        Application.identifier = "com.example.boxgame";

        // prefabs: the line and box sprites one unit long, pivoted at the left middle and the top left
        Prefab("Prefabs/Corner", 0, 0, 0.2f, 0.2f, false);
        // The bounds centre (0.5, 0) and size (1, 0.1) make the line span x from 0 to 1 and y from
        // -0.05 to 0.05 around its position.
        Prefab("Prefabs/Line", 0.5f, 0, 1, 0.1f, true);
        // The bounds centre (0.5, -0.5) and size 1 place the box from x 0 to 1 and y -1 to 0, so
        // its position is its top-left corner.
        GameObject box = Prefab("Prefabs/Box", 0.5f, -0.5f, 1, 1, true);
        Make("PlayerSprite", box.transform).gameObject.AddComponent<SpriteRenderer>();
        GameObject item = new GameObject("Item");
        item.AddComponent<Button>();
        item.AddComponent<Image>();
        item.AddComponent<Item>();
        Transform itemImage = Make("Image", item.transform);
        itemImage.gameObject.AddComponent<Image>();
        itemImage.gameObject.AddComponent<LoadImage>();
        // Registering removes the template from the scene, so only the copies that
        // DynamicScrollableGrid instantiates take part in frames and in GameObject.Find.
        Host.AddResource("Prefabs/Item", item);

        // the controllers and the camera
        GameObject controller = new GameObject("GameController");
        Transform screen = Make("PlayingScreen", null, false);
        controller.AddComponent<AdManager>();
        controller.AddComponent<GameController>().playingScreen = screen;
        controller.AddComponent<PlayingController>();
        controller.AddComponent<GeneralSharing>();
        controller.AddComponent<Camera>();
        // The holders Corners, Lines and Boxes start empty; LineMiddle and PrintScreen look them
        // up by these names.
        Transform board = Make("Board", screen);
        board.gameObject.AddComponent<GameBoard>();
        Make("Corners", board);
        Make("Lines", board);
        Make("Boxes", board);

        // the panels
        Transform canvas = Make("Canvas", null);
        Make("HomePanel", canvas);
        Transform option = Make("OptionPanel", canvas, false);
        DynamicScrollableGrid grid = option.gameObject.AddComponent<DynamicScrollableGrid>();
        Transform buttons = Make("Buttons", Make("ComputerOption", option));
        // Each level button needs an Image, because PrintScreen reports a level by testing Lit on
        // any shown object whose name ends in "Button".
        Make("EasyButton", buttons).gameObject.AddComponent<Image>();
        Make("HardButton", buttons).gameObject.AddComponent<Image>();
        grid.boardGrid = Make("BoardGrid", option);
        Transform icons = Make("PlayersIcon", option);
        grid.player1Grid = PlayerIcon("Player1Icon", icons);
        grid.player2Grid = PlayerIcon("Player2Icon", icons);
        Transform playing = Make("PlayingPanel", canvas, false);
        // On the playing panel each score sits under a BGImage whose disabled Animator PrintScreen
        // reads as the turn marker.
        ScoreBox("Player1", playing, true);
        ScoreBox("Player2", playing, true);
        Make("MoreGamePanel", canvas, false);
        Transform overCanvas = Make("GameOverCanvas", null);
        Transform result = Make("BGImage", Make("GameOverPanel", overCanvas, false));
        Make("ResultText", result).gameObject.AddComponent<Text>();
        // On the game-over panel the name and count texts hang directly under Player1 and Player2,
        // with no background.
        ScoreBox("Player1", result, false);
        ScoreBox("Player2", result, false);
        Make("WaitPanel", overCanvas, false);
    }

    /// <summary>
    /// Nothing is awakened here: before the first frame, Host.Awaken ignores the SetActive call.
    /// </summary>
    private static Transform Make(string name, Transform parent, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.SetActive(active);
        return obj.transform;
    }

    // a sprite of these bounds, and a collider that matches it
    private static GameObject Prefab(string path, float x, float y, float width, float height, bool collider)
    {
        // Substring(8) drops the "Prefabs/" prefix, so "Prefabs/Line" gives an object and sprite
        // named "Line".
        GameObject obj = new GameObject(path.Substring(8));
        Bounds bounds = new Bounds(new Vector3(x, y, 0), new Vector3(width, height, 0));
        obj.AddComponent<SpriteRenderer>().sprite = new Sprite { name = obj.name, bounds = bounds };
        if (collider)
        {
            BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
            // The collider gets the sprite's centre as its offset, so a click lands on exactly the
            // area the sprite covers.
            box.offset = bounds.center;
            box.size = bounds.size;
        }
        Host.AddResource(path, obj);
        return obj;
    }

    // a player's name field and icon grid
    private static Transform PlayerIcon(string name, Transform parent)
    {
        Transform icon = Make(name, parent);
        Make("InputField", icon).gameObject.AddComponent<InputField>();
        // The Grid child is returned as the icon holder, and its sibling InputField is the field
        // that the "name" command writes.
        return Make("Grid", icon);
    }

    // a player's name and count, on a background image that plays while it is the player's turn
    private static void ScoreBox(string name, Transform parent, bool background)
    {
        Transform score = Make(name, parent);
        if (background)
        {
            score = Make("BGImage", score);
            score.gameObject.AddComponent<Image>();
            score.gameObject.AddComponent<Animator>().enabled = false;
        }
        Make("PlayerName", score).gameObject.AddComponent<Text>();
        Make("PlayerCount", score).gameObject.AddComponent<Text>();
    }

    // one typed command, then frames until no coroutine waits; false to quit
    public static bool Run(string command)
    {
        // A limit of three parts keeps spaces inside the last argument: "name 1 Ann Lee" gives
        // "name", "1" and "Ann Lee". A missing argument throws IndexOutOfRangeException, which the
        // catch turns into the help text.
        string[] w = command.Trim().Split(' ', 3);
        GameController gc = GameController.gcInstance;
        DynamicScrollableGrid grid = gc.optionPanel.GetComponent<DynamicScrollableGrid>();
        try
        {
            switch (w[0])
            {
                // Quitting returns at once, so no frames run and the screen is not printed.
                case "quit": return false;
                case "local":
                case "computer": gc.OpenOptionMenu(w[0]); break;
                case "size": Tap(grid.bItems, w[1]); break;
                // Any player word other than "1" selects the player two grid.
                case "icon": Tap(w[1] == "1" ? grid.playerOneItems : grid.playerTwoItems, w[2]); break;
                case "easy": gc.SetComputerComplexity(1); break;
                case "hard": gc.SetComputerComplexity(2); break;
                case "name":
                    gc.optionPanel.Find("PlayersIcon").Find("Player" + w[1] + "Icon").Find("InputField").GetComponent<InputField>().text = w[2];
                    gc.SetPlayerName(w[1] == "1" ? "playerone" : "playertwo");
                    break;
                case "back": gc.CloseOptionMenu(); break;
                case "start": gc.StartGame(); break;
                // The click is only queued; the next frame of RunUntilIdle reports it through
                // Input as a mouse release at that point.
                case "line": Host.Click(LineMiddle(w[1])); break;
                case "home": gc.RestartGame(); break;
                case "more": gc.MoreGame(); break;
                case "closemore": gc.CloseMoreGamePanel(); break;
                case "open": gc.OpenGame(w[1]); break;
                case "rate": gc.RateUs(); break;
                case "share": gc.GetComponent<GeneralSharing>().ShareGame(); break;
                // For an unknown word the help is printed and no frames run, so the screen is not
                // printed either.
                default: Console.WriteLine(Commands); return true;
            }
            // Frames run only after a handled command, until no coroutine is waiting.
            Host.RunUntilIdle();
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message + "\n" + Commands);
        }
        // The screen is printed even after an exception, so any partial effects of the command
        // show.
        PrintScreen();
        return true;
    }

    private static void Tap(List<GameObject> items, string name)
    {
        // First throws when no item carries that name, for example "size 9" while the sizes run
        // from 3 to 8; Run catches this.
        items.First(obj => obj.name == name).GetComponent<Button>().onClick.Invoke();
    }

    // the middle of a line, between its two dots
    public static Vector3 LineMiddle(string line)
    {
        string[] p = line.Split('_');
        int r = int.Parse(p[1]), c = int.Parse(p[2]);
        Transform corners = GameController.gcInstance.board.Find("Corners");
        Vector3 a = corners.Find("C_" + r + "_" + c).position;
        // A horizontal line joins C_r_c and the dot to its right, and a vertical line joins C_r_c
        // and the dot below it: V_1_2 joins C_1_2 and C_2_2. A missing dot makes Find return null,
        // which throws here.
        Vector3 b = corners.Find(p[0] == "H" ? "C_" + r + "_" + (c + 1) : "C_" + (r + 1) + "_" + c).position;
        return new Vector3((a.x + b.x) / 2, (a.y + b.y) / 2, 0);
    }

    private static IEnumerable<Transform> Shown(Transform t)
    {
        // Depth-first, each shown child comes before its own descendants, and the whole subtree of
        // an inactive child is skipped.
        return t.Cast<Transform>().Where(c => c.gameObject.activeSelf).SelectMany(c => new[] { c }.Concat(Shown(c)));
    }

    // a choice shows the selection mask
    public static bool Lit(Transform t)
    {
        Image image = t.GetComponent<Image>();
        // Both a sprite and a non-zero alpha are required; an object without an Image throws here.
        return image.sprite != null && image.color.a > 0;
    }

    // the names of a grid's chosen items
    public static string Chosen(List<GameObject> items)
    {
        return string.Join(",", items.Where(o => Lit(o.transform)).Select(o => o.name));
    }

    // what a player sees: the open panels and their texts, the choices, the turn, the banner, the board
    public static void PrintScreen()
    {
        GameController gc = GameController.gcInstance;
        Console.WriteLine("----");
        foreach (Transform panel in Shown(GameObject.Find("Canvas").transform).Concat(Shown(GameObject.Find("GameOverCanvas").transform)))
        {
            // Only objects whose names end in "Panel" get a line. Each line lists the non-empty
            // Text, or else InputField, texts of all its shown descendants, nested panels
            // included.
            if (panel.gameObject.name.EndsWith("Panel"))
                Console.WriteLine("[" + panel.gameObject.name + "] " + string.Join(" | ", Shown(panel)
                    .Select(t => t.GetComponent<Text>() != null ? t.GetComponent<Text>().text : t.GetComponent<InputField>() != null ? t.GetComponent<InputField>().text : null)
                    .Where(text => !string.IsNullOrEmpty(text))));
        }
        if (gc.optionPanel.gameObject.activeSelf)
        {
            DynamicScrollableGrid grid = gc.optionPanel.GetComponent<DynamicScrollableGrid>();
            Console.WriteLine("size " + Chosen(grid.bItems) + ", icons " + Chosen(grid.playerOneItems) + " and " + Chosen(grid.playerTwoItems)
                + ", level " + string.Join(",", Shown(gc.optionPanel).Where(t => t.gameObject.name.EndsWith("Button") && Lit(t)).Select(t => t.gameObject.name)));
        }
        // The turn comes from whichever shown score background has its Animator enabled; while the
        // playing panel is hidden, no turn is printed.
        foreach (Transform score in gc.playingPanel.gameObject.activeSelf ? Shown(gc.playingPanel) : new Transform[0])
            if (score.GetComponent<Animator>() != null && score.GetComponent<Animator>().enabled)
                Console.WriteLine("turn: " + score.Find("PlayerName").GetComponent<Text>().text);
        Console.WriteLine("banner " + (gc.adManagerObj.bannerView.isShowing ? "shows" : "hidden"));

        // the board: dots, each drawn line and each claimed box marked 1 or 2 by its owner
        int n = (int)Math.Round(Math.Sqrt(gc.board.Find("Corners").Cast<Transform>().Count()));
        for (int r = 0; r < n; r++)
        {
            string dots = "", sides = "";
            for (int c = 0; c < n; c++)
            {
                // Between neighbouring dots comes either the horizontal line mark or three spaces.
                // With n = 3 and only H_0_0 drawn by player 1, the row is "o-1-o   o".
                dots += "o" + (c < n - 1 ? Mark(gc.board, "Lines", "H_" + r + "_" + c, "   ", "-{0}-") : "");
                // The row of sides exists only above the last row of dots. It alternates vertical
                // lines with boxes, and the last column has no box.
                if (r < n - 1)
                    sides += Mark(gc.board, "Lines", "V_" + r + "_" + c, " ", "{0}") + (c < n - 1 ? Mark(gc.board, "Boxes", "B_" + r + "_" + c, "   ", "[{0}]") : "");
            }
            Console.WriteLine(dots + "\n" + sides);
        }
    }

    private static string Mark(Transform board, string holder, string name, string blank, string format)
    {
        Sprite sprite = board.Find(holder).Find(name).GetComponent<SpriteRenderer>().sprite;
        // A line or box with no sprite is still open. Otherwise the owner is 1 when the sprite's
        // name starts with "Blue", and 2 for any other name.
        return sprite == null ? blank : string.Format(format, sprite.name.StartsWith("Blue") ? 1 : 2);
    }
}
