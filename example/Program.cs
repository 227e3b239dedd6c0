// The scene's part, which the engine's editor would otherwise hold: Scene.Build makes the objects
// and wires them as an inspector would, and Main plays the scene from commands, one a line.
using System;
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the four components that Main and PrintState reach once Build has wired them.
/// </summary>
public class Scene
{
    public GameManager game;
    public GuiControl gui;
    public PlayerControl player;
    public Share share;

    /// <summary>A new scene; the first Engine.Step starts it.</summary>
    public static Scene Build()
    {
        // Every GameObject constructor adds itself to Engine's scene list, so clearing it and the
        // awake, started and coroutine records first means Build starts from an empty scene.
        Engine.Clear();
        Scene scene = new Scene();
        // Sits over the centre of the 50 by 50 map; GameManager.Update later moves it to the
        // player's x and y and keeps this z.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(25f, 25f, -10f);

        // Prefabs sit under an inactive object, as assets do outside the scene: only their copies run.
        GameObject prefabs = new GameObject("Prefabs");
        // A child counts as active in the hierarchy only if its parent is, so nothing under here
        // wakes or starts. A copy made by Instantiate has no parent and keeps the child's own
        // active flag, so that copy runs.
        prefabs.SetActive(false);

        GameObject canvas = new GameObject("Canvas");
        // The canvas is active, so AddComponent runs GuiControl.Awake at once and sets
        // GuiControl.instance.
        GuiControl gui = scene.gui = canvas.AddComponent<GuiControl>();
        gui.playerLevelProgressBar = Child("Level Bar", canvas).AddComponent<Image>();
        gui.playerLevelTxt = Child("Level Text", canvas).AddComponent<Text>();
        gui.usableUpgradeTxt = Child("Upgrade Count", canvas).AddComponent<Text>();
        gui.upgradePanel = Child("Upgrade Panel", canvas);
        gui.guns2Panel = Child("Two Tile Guns", canvas);
        gui.guns3Panel = Child("Three Tile Guns", canvas);
        gui.guns4Panel = Child("Four Tile Guns", canvas);
        // The six bars follow the order of GuiControl.UpgradeCounts; each bar fills to its upgrade
        // count divided by 10.
        gui.upgradeProgressBars = new Image[6];
        for (int i = 0; i < 6; i++)
            gui.upgradeProgressBars[i] = Child("Upgrade Bar " + i, gui.upgradePanel).AddComponent<Image>();
        GameObject[] panels = { gui.upgradePanel, gui.guns2Panel, gui.guns3Panel, gui.guns4Panel };
        // Every panel starts hidden, and the upgrade and gun commands refuse to press buttons
        // until the game opens one.
        foreach (GameObject panel in panels)
            panel.SetActive(false);

        GameObject manager = new GameObject("GameManager");
        // GameManager's Awake runs here. Add has replaced the null levelLimits with an empty list,
        // so Awake fills 60 limits of 20 + 10i: level 2 takes 20 experience, level 3 takes 30, and
        // LevelToScore(3) is 50.
        GameManager game = scene.game = manager.AddComponent<GameManager>();
        game.worldCanvas = new GameObject("World Canvas").transform;
        game.enemyPrefab = Child("Rival", prefabs);
        // GameManager.Start makes enemyCount copies of this prefab, and the copies carry this
        // component.
        game.enemyPrefab.AddComponent<PlayerController>();
        game.trianglePrefab = Child("Triangle", prefabs);
        game.squarePrefab = Child("Square", prefabs);
        game.pentagonPrefab = Child("Pentagon", prefabs);
        game.hexagonPrefab = Child("Hexagon", prefabs);
        game.bulletPrefab = Child("Bullet", prefabs);
        // Its Awake has already run when these counts are set, because AddComponent wakes a
        // component on an active object immediately.
        PoolManager shapes = manager.AddComponent<PoolManager>();
        shapes.triangleCount = 120;
        shapes.squareCount = 300;
        shapes.hexagonCount = 30;

        GameObject tank = new GameObject("Player");
        game.myPlayer = scene.player = tank.AddComponent<PlayerControl>();
        scene.player.gun = tank.AddComponent<Gun>();
        // One child per GunTypes value, named by the enum, since Gun.ChangeGun indexes this array
        // by the value.
        scene.player.gun.guns = new GameObject[11];
        for (int i = 0; i < 11; i++)
            scene.player.gun.guns[i] = Child(((GunTypes)i).ToString(), tank);
        // Leaves only child 0, defaultGun, active.
        scene.player.gun.ChangeGun(GunTypes.defaultGun);

        new GameObject("FPS").AddComponent<FPSDisplay>();
        scene.share = new GameObject("Share").AddComponent<Share>();
        GameObject shareLogo = Child("Share Logo", canvas);
        shareLogo.SetActive(false);
        // The logo starts hidden; Share is given it to enable, and the four panels plus the three
        // level widgets to disable.
        scene.share.objectsToEnable = new GameObject[] { shareLogo };
        List<GameObject> hidden = new List<GameObject>(panels);
        hidden.AddRange(new GameObject[] { gui.playerLevelProgressBar.gameObject, gui.playerLevelTxt.gameObject, gui.usableUpgradeTxt.gameObject });
        scene.share.objectsToDisable = hidden.ToArray();
        return scene;
    }

    /// <summary>
    /// Parenting makes the child's activeInHierarchy follow its parent's.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}

public static class Program
{
    /// <summary>
    /// Printed for any line that matches no command or has bad arguments.
    /// </summary>
    const string Help = "commands: move X Y | fire X Y | frames N | upgrade K | gun K | share | state";

    public static void Main()
    {
        Scene scene = Scene.Build();
        // The Start loop also runs components that other Starts create, so the rivals exist and
        // StartGame has run before the first command is read.
        Engine.Step(1f / 60f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces give no empty words, and a blank line gives an empty command, which
            // prints the help.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            float x, y;
            int k;
            // SetAxis stores the value until it is set again, so the stick stays held across
            // frames; "move 0 0" releases it.
            if ((command == "move" || command == "fire") && words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
            {
                string stick = command == "move" ? "Move" : "Fire";
                CnInputManager.SetAxis(stick + "Horizontal", x);
                CnInputManager.SetAxis(stick + "Vertical", y);
            }
            else if (command == "frames" && words.Length == 2 && int.TryParse(words[1], out k))
            {
                // Each frame lasts 1/60 s, so "frames 60" plays one second; a k of zero or less
                // plays nothing.
                for (int i = 0; i < k; i++)
                    Engine.Step(1f / 60f);
            }
            else if (command == "upgrade" && words.Length == 2 && int.TryParse(words[1], out k) && k >= 0 && k < 6)
            {
                // The condition has already limited k to 0 through 5, the six upgrade buttons.
                if (scene.gui.upgradePanel.activeSelf)
                    scene.gui.UpgradeButton(k);
                else
                    Console.WriteLine("no upgrade panel is open");
            }
            else if (command == "gun" && words.Length == 2 && int.TryParse(words[1], out k) && k >= 1 && k <= 10)
            {
                // Each panel holds the buttons of its tier's guns.
                GameObject panel = k <= 4 ? scene.gui.guns2Panel : k <= 7 ? scene.gui.guns3Panel : scene.gui.guns4Panel;
                // The panels follow the enum's tiers: 1 to 4 use guns2Panel, 5 to 7 guns3Panel,
                // and 8 to 10 guns4Panel, so "gun 6" (tripleOneSide) needs guns3Panel open.
                if (panel.activeSelf)
                    scene.gui.GunButton(k);
                else
                    Console.WriteLine("no panel with gun " + k + " is open");
            }
            else if (command == "share" && words.Length == 1)
                scene.share.share();
            else if (command == "state" && words.Length == 1)
                PrintState(scene);
            else
                Console.WriteLine(Help);
        }
    }

    /// <summary>
    /// Reads the state left by the last frame without stepping.
    /// </summary>
    static void PrintState(Scene scene)
    {
        PlayerControl player = scene.player;
        PlayerStatics stats = player.myStats;
        Console.WriteLine("player at " + player.Position + " facing " + player.ForwardAngle.ToString("0") + " level " + stats.level + " exp " + stats.totalExp
            + " health " + stats.live.ToString("0.0") + "/" + stats.maxLive + " gun " + stats.gunType + " damage " + stats.bulletObj.damage.ToString("0.00") + (player.isDead ? " dead" : ""));
        GuiControl gui = scene.gui;
        List<string> open = new List<string>();
        foreach (GameObject panel in new GameObject[] { gui.upgradePanel, gui.guns2Panel, gui.guns3Panel, gui.guns4Panel })
        {
            if (panel.activeSelf)
                open.Add(panel.name);
        }
        Console.WriteLine("gui \"" + gui.playerLevelTxt.text + "\" bar " + gui.playerLevelProgressBar.fillAmount.ToString("0.00") + " upgrades \"" + gui.usableUpgradeTxt.text
            + "\" open: " + (open.Count > 0 ? string.Join(", ", open) : "none"));
        // allPlayers includes the player itself, which is skipped here.
        foreach (Player rival in scene.game.allPlayers)
        {
            if (rival != player)
                Console.WriteLine("rival " + rival.OwnerID + " at " + rival.Position + " level " + rival.myStats.level + " health " + rival.myStats.live.ToString("0.0"));
        }
        int bullets = 0, shapesInView = 0;
        GameManager game = scene.game;
        // Walks all 2500 grid cells, cell index y * 50 + x as in Draw. Bullets are counted
        // anywhere, while shapes count only inside the last Update's camera box, 9 either side of
        // the player in x and 7 in y.
        for (int i = 0; i < 50 * 50; i++)
        {
            foreach (StaticEnemyDeneme se in PoolManager.instance.map[i])
            {
                if (se.type == StaticEnemyType.Bullet)
                    bullets++;
                else if (se.x >= game.minXForCamera && se.x <= game.maxXForCamera && se.y >= game.minYForCamera && se.y <= game.maxYForCamera)
                    shapesInView++;
            }
        }
        Console.WriteLine("bullets in flight: " + bullets + ", shapes in view: " + shapesInView + ", state: " + game.gameState);
        // Step clears GUI.labels before calling OnGUI, so only the last frame's labels are shown.
        Console.WriteLine("labels: " + string.Join(" | ", GUI.labels));
    }
}
