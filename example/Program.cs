/*
 * Open registers a builder for each of the two scenes, asks for StartScene and runs one frame,
 * which builds the scene at its end and then starts its scripts. Main then passes each input line
 * to Command, which sets input state and runs one or more Engine frames, and prints the active
 * scene's name and every active label after each line. The builders fill the scripts' inspector
 * fields with objects they create and turn the ball and the blocks into prefabs. At end of input
 * Engine.Quit sends OnApplicationQuit.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part: builds StartScene and PlayScene in code with the objects and inspector
/// values the scripts look up, runs frames for typed commands and prints the shown texts.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Open();
        Print();
        string line;
        // ReadLine gives null at the end of input, which ends the loop; a blank line splits to no
        // words and reaches Command's help text.
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
            Print();
        }
        Engine.Quit();
    }

    /// <summary>
    /// Registers the scenes and opens StartScene, with its scripts started.
    /// </summary>
    public static void Open()
    {
        // With orthographic size 8 the view is 16 units high and 16 * 900 / 1200 = 12 wide, so
        // pixel (450, 600) maps to world (0, 0) and pixel (0, 0) to (-6, -8).
        Screen.width = 900;
        Screen.height = 1200;
        SceneManager.Register("StartScene", BuildStartScene);
        SceneManager.Register("PlayScene", BuildPlayScene);
        // LoadScene only records the name; the Frame below builds StartScene at its end and then
        // runs Start on the new scripts, so the first Print shows the scene after those Start
        // calls.
        SceneManager.LoadScene("StartScene");
        Engine.Frame();
    }

    /// <summary>
    /// click X Y, move X Y (screen pixels), key S|P, press Pause|ReStart|HSClear, wait N (frames).
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
            case "move":
                // Coordinates are screen pixels with y counting up from the bottom, read with the
                // invariant culture so 1.5 parses the same on every locale; a missing or
                // non-numeric coordinate throws.
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                if (words[0] == "click")
                {
                    // The press lasts only for the Frame below, because Frame clears pressed
                    // buttons at its end; move runs a frame too but presses nothing.
                    Input.PressMouseButton(0);
                }
                Engine.Frame();
                break;
            case "key":
                // The name is case-sensitive and must be P or S; key p throws.
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                break;
            case "press":
                // As the UI does: a shown button calls the method its On Click list names.
                if (GameObject.Find(words[1] + "Button"))
                {
                    // Find sees only active objects, so a hidden button makes this a plain frame;
                    // the word builds the method name, so Pause calls PauseButton_Click on the
                    // first ButtonManager found.
                    typeof(ButtonManager).GetMethod(words[1] + "Button_Click").Invoke(Object.FindObjectsOfType<ButtonManager>()[0], null);
                }
                Engine.Frame();
                break;
            case "wait":
                for (int i = 0; i < int.Parse(words[1]); i++)
                {
                    Engine.Frame();
                }
                break;
            default:
                Console.WriteLine("commands: click X Y, move X Y, key S|P, press Pause|ReStart|HSClear, wait N");
                break;
        }
    }

    private static void Print()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        // Labels come in the order their objects were made, TMP texts first; line breaks become
        // spaces so each label stays on one line.
        foreach (TMP_Text label in Object.FindObjectsOfType<TMP_Text>())
        {
            Console.WriteLine(label.gameObject.name + ": " + label.text?.Replace('\n', ' '));
        }
        foreach (Text label in Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine(label.gameObject.name + ": " + label.text);
        }
    }

    private static void BuildStartScene()
    {
        MainCamera();

        GameStartDirector director = new GameObject("GameStartDirector").AddComponent<GameStartDirector>();
        director.txtPaly = Label("PlayText", "Play");
        director.txtHightScoreInfo = Label("HightScoreText", "");
        director.txtLastScoreInfo = Label("LastScoreText", "");
        director.Star0 = new GameObject("Star0").AddComponent<SpriteRenderer>().gameObject;
        director.Star1 = new GameObject("Star1").AddComponent<SpriteRenderer>().gameObject;
        director.Star2 = new GameObject("Star2").AddComponent<SpriteRenderer>().gameObject;

        // Physics2D.OverlapPoint takes the scale as the box, so this area spans x -2..2 and y
        // -5..-3; click 450 300 lands on its centre (0, -4).
        GameObject start = Place("Start", 0, -4, 4, 2);
        start.tag = "Start";
        start.AddComponent<BoxCollider2D>();

        Image black = new GameObject("Fade").AddComponent<Image>();
        black.color = new Color(0, 0, 0, 1);
        fade fader = black.gameObject.AddComponent<fade>();
        fader.fadeImage = black;
        fader.eventTagName = "Start";
        fader.nextSceneName = "PlayScene";
        fader.fadeDuration = 1;

        new GameObject("ButtonManager").AddComponent<ButtonManager>();
        new GameObject("HSClearButton");

        // The manager goes first, so the banner is made on the first visit, as on a device where
        // the SDK's callback comes later.
        GameObject adMob = new GameObject("AdMob");
        adMob.AddComponent<GoogleAdMob_Manager>().txtInfo = Label("InfoText", "");
        adMob.AddComponent<GoogleAdMob_Init>();

        Text notice = new GameObject("ResetText").AddComponent<Text>();
        notice.text = "New Text";
        notice.gameObject.AddComponent<ResetText>();
    }

    private static void BuildPlayScene()
    {
        MainCamera();

        // Scripts update in the order they are made: GameClear before GameManager, so the click
        // that leaves a cleared stage is not taken for a second clear.
        new GameObject("Blocks").AddComponent<GameClear>();

        // The ball is a template: Engine.Prefab takes it out of the scene, so only copies made
        // with Instantiate move and collide.
        GameObject ball = Place("Ball", 0, 0, 0.3f, 0.3f);
        ball.tag = "Ball";
        ball.AddComponent<SphereCollider>();
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<BallController>();
        Engine.Prefab(ball);

        GameObject panel = new GameObject("MessagePanel");
        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<AudioSource>();
        GameManager game = manager.AddComponent<GameManager>();
        game.ScoreText = Label("ScoreText", "");
        game.LifeText = Label("LifeText", "");
        game.MessageText = Label("MessageText", "");
        // With the message under the panel, hiding the panel also hides the message from Find,
        // FindObjectsOfType and Print.
        game.MessageText.transform.parent = panel.transform;
        game.MessagePanel = panel;
        game.gameBall = ball;
        // GetFields lists public fields only; each public instance AudioClip field gets a new clip
        // named after the field.
        foreach (FieldInfo clip in typeof(GameManager).GetFields().Where(field => !field.IsStatic && field.FieldType == typeof(AudioClip)))
        {
            clip.SetValue(game, new AudioClip { name = clip.Name });
        }

        BlockMap map = new GameObject("BlockMap").AddComponent<BlockMap>();
        for (int i = 1; i <= 13; i++)
        {
            // i.ToString("00") gives Block01 .. Block13 and field names block01 .. block13, which
            // GetField must find on BlockMap.
            GameObject block = Box("Block" + i.ToString("00"), 0, 0, 0.8f, 0.5f);
            block.tag = "Block";
            block.AddComponent<BlockController>();
            Engine.Prefab(block);
            typeof(BlockMap).GetField("block" + i.ToString("00")).SetValue(map, block);
        }

        GameObject player = Box("Player", 0, -6, 1.6f, 0.3f);
        player.tag = "Player";
        player.AddComponent<Rigidbody>().isKinematic = true;
        player.AddComponent<PlayerController>();

        // The walls' inner faces sit at x = ±6, the edges of the 12-unit-wide view, and at y =
        // ±7.5; only the bottom wall carries GameOver.
        Box("Wall_Left", -6.25f, 0, 0.5f, 16);
        Box("Wall_Right", 6.25f, 0, 0.5f, 16);
        Box("Wall_Top", 0, 7.75f, 13, 0.5f);
        Box("Wall_Bottom", 0, -7.75f, 13, 0.5f).AddComponent<GameOver>();

        foreach (string effect in new[] { "Particle Clear", "Particle GameClear", "Background Particles", "BlockParticle" })
        {
            new GameObject(effect);
        }

        new GameObject("ButtonManager").AddComponent<ButtonManager>().ReStBtn = new GameObject("ReStartButton");
        new GameObject("PauseButton");
    }

    private static void MainCamera()
    {
        GameObject eye = Place("Main Camera", 0, 0, 1, 1);
        eye.tag = "MainCamera";
        eye.transform.position = new Vector3(0, 0, -10);
        eye.AddComponent<Camera>().orthographicSize = 8;
    }

    private static TextMeshProUGUI Label(string name, string text)
    {
        TextMeshProUGUI label = new GameObject(name).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private static GameObject Place(string name, float x, float y, float width, float height)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, 0);
        obj.transform.localScale = new Vector3(width, height, 1);
        return obj;
    }

    /// <summary>
    /// A blank box with a renderer and a collider.
    /// </summary>
    private static GameObject Box(string name, float x, float y, float width, float height)
    {
        GameObject box = Place(name, x, y, width, height);
        box.AddComponent<MeshRenderer>();
        box.AddComponent<BoxCollider>();
        return box;
    }
}
