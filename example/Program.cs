// The Unity editor's part: loads the scene and runs commands: mouse X Y, touch X Y, release,
// enemy X Y, frames N, play, about, mute, clear.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set by LoadScene and read by Run, Main and the tests; each reload replaces them.
    /// </summary>
    public static GameController game;
    public static GameObject player;
    public static TMP_Text highscoreText, infoText, scoreText;

    /// <summary>
    /// Builds the scene by hand, giving each tagged object the components its script reads and
    /// filling private fields through Set.
    /// </summary>
    public static void LoadScene()
    {
        // Empties the static object list so a reload, as each test does, starts from nothing; the
        // new scripts are new instances, so Engine still sends them Start.
        GameObject.Live.Clear();
        Add<Camera>("MainCamera").transform.position = new(0, 0, -10);
        Player script = Add<Player>("Player");
        player = script.gameObject;
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Collider2D>();
        Set(script, "lerpSpeed", 5f);
        Set(script, "particleTrail", player.AddComponent<ParticleSystem>());
        game = Add<GameController>("GameController");
        game.anim = game.gameObject.AddComponent<Animator>();
        Add<Image>("GUI_Color");
        // The inner assignment keeps each text in a Program field as well, for Main and the tests.
        Set(game, "highscoreText", highscoreText = Add<TMP_Text>("GUI_Color"));
        Set(game, "infoText", infoText = Add<TMP_Text>("GUI_Color"));
        Set(game, "scoreText", scoreText = Add<TMP_Text>("GUI_Color"));
        // One frame gives every script its Start and one Update before anything reads the texts.
        Engine.Frame();
    }

    static T Add<T>(string tag) where T : Component, new() => new GameObject { tag = tag }.AddComponent<T>();

    // As the scene loader does
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>
    /// Each line splits on single spaces: the first word picks the command and the rest are
    /// arguments, parsed only when it runs; unknown words do nothing.
    /// </summary>
    public static void Run(params string[] lines)
    {
        foreach (string[] words in lines.Select(l => l.Split(' ')))
        {
            // Reads words one and two, so mouse, touch and enemy without both numbers throw.
            Vector3 Point() => new(float.Parse(words[1]), float.Parse(words[2]), 0);
            Action command = words[0] switch
            {
                "mouse" => () => (Input.mouseDown, Input.mousePosition) = (true, Point()),
                "touch" => () => Input.touches = [new(Point())],
                "release" => () => (Input.mouseDown, Input.touches) = (false, []),
                "enemy" => () => Add<Enemy>("Enemy").gameObject.AddComponent<Collider2D>().transform.position = Point(),
                "frames" => () => Enumerable.Range(0, int.Parse(words[1])).ToList().ForEach(_ => Engine.Frame()),
                "play" => game.PlayGame,
                "about" => game.ToggleAbout,
                "mute" => game.ToggleMute,
                "clear" => game.ClearScore,
                _ => () => { }
            };
            command();
        }
    }

    /// <summary>
    /// Loads once, then runs standard input line by line until it ends, printing the state after
    /// each line.
    /// </summary>
    static void Main()
    {
        LoadScene();
        Console.WriteLine(infoText.text + "\n" + highscoreText.text);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
            Console.WriteLine($"{line}: player {player.transform.position}, enemies {string.Join(" ", GameObject.FindGameObjectsWithTag("Enemy")
                .Select(e => e.transform.position))}, score {scoreText.text}, {highscoreText.text}, StartGame {game.anim.GetBool("StartGame")}, "
                + $"OpenAbout {game.anim.GetBool("OpenAbout")}, muted {game.isMuted}");
        }
    }
}
