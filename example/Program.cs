// The host's part that Unity's player plays: builds each scene's objects as the scripts look them
// up, runs frames, and delivers a player's typed commands, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Engine.Start comes first so scene 0 exists before any command; each input line then gets one
    /// status line, until end of input.
    /// </summary>
    public static void Main()
    {
        Engine.Start(Build);
        string line;
        while ((line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
    }

    /// <summary>Carries out one command and answers the scene, the time scale and the active objects.</summary>
    public static string Run(string command)
    {
        // An empty line yields no words, so FirstOrDefault is null and the usage is printed; a
        // missing argument throws at words[1].
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Runs Math.Round(S × 10) frames of 0.1 s each: "wait 6.9" runs 69 frames, and
                // "wait 0.25" runs 2 because 2.5 rounds to even. At timeScale 0 the frames still
                // run but time stays put.
                for (var i = 0; i < Math.Round(float.Parse(words[1]) * 10); i++) Engine.Step(0.1f);
                break;
            case "click":
                // Find sees only active objects; of same-named buttons, such as Replay, the first
                // active one in creation order is clicked.
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null) Console.WriteLine($"no shown button {words[1]}");
                else if (!button.interactable) Console.WriteLine($"{words[1]} is locked");
                else
                {
                    // A load the handler requests is applied at the start of this Step, so the
                    // reply already shows the new scene.
                    button.onClick();
                    Engine.Step(0.1f);
                }
                break;
            case "kill":
                // Only the first active Enemy goes, and no frame runs.
                foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy").Take(1)) UnityEngine.Object.Destroy(enemy);
                break;
            case "health":
                GameObject.Find("Health")?.GetComponent<Image>()?.fillAmount = float.Parse(words[1]);
                break;
            case "pref":
                if (words.Length > 2) PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                else Console.WriteLine(PlayerPrefs.GetFloat(words[1]));
                break;
            case "load":
                // LoadScene only records the load; the Step performs it.
                SceneManager.LoadScene(int.Parse(words[1]));
                Engine.Step(0.1f);
                break;
            default:
                Console.WriteLine("commands: wait S, click NAME, kill, health F, pref KEY [VALUE], load N");
                break;
        }
        // Text objects show as name=text, non-interactable buttons as name(locked), and others by
        // name, all in creation order.
        var shown = Engine.Objects.Where(o => o.activeInHierarchy).Select(o =>
            o.GetComponent<Text>() is Text text ? $"{o.name}={text.text}"
            : o.GetComponent<Button>() is Button { interactable: false } ? $"{o.name}(locked)"
            : o.name);
        return $"scene {SceneManager.GetActiveScene().buildIndex} timeScale {Time.timeScale}: {string.Join(" ", shown)}";
    }

    /// <summary>Builds the objects of the scene at a build index, with the fields the scene sets.</summary>
    public static void Build(int scene)
    {
        // Only indexes 0, 2 and 3 get their own objects; every index ends with a new Music object
        // tagged SM.
        if (scene == 0) new GameObject("Loading").AddComponent<Loading>();
        if (scene == 2)
        {
            var page = new GameObject("LevelPage").AddComponent<LevelController>();
            new GameObject("Loading");
            for (var k = 1; k <= 10; k++)
            {
                // All iterations share one k, so without this copy every button would call
                // LoadLevel(10); here button "3" calls LoadLevel(2).
                var level = k - 1;
                Add($"{k}", null, () => page.LoadLevel(level)).interactable = k == 1;
            }
            Add("Back", null, page.Back);
        }
        if (scene == 3)
        {
            var game = new GameObject("Game").AddComponent<GameController>();
            game.Player = new GameObject("Player").transform;
            game.Companion = new GameObject("Companion").transform;
            game.Levels = new GameObject[10];
            game.playerInstance = new GameController.PlayerTransform[10];
            game.companionInstance = new GameController.CompanionTransform[10];
            // Level{k+1} gets k+1 enemies, a player spawn at (k, 0, 0) and a companion spawn at
            // (k, 0, 2); so Level3 holds 3 enemies and spawns at (2, 0, 0).
            for (var k = 0; k < 10; k++)
            {
                game.Levels[k] = new GameObject($"Level{k + 1}");
                // Inactive levels hide their enemies from FindGameObjectsWithTag, as a child is
                // active only while its parents are.
                game.Levels[k].SetActive(false);
                for (var e = 0; e <= k; e++) Add("Enemy", game.Levels[k]).tag = "Enemy";
                game.playerInstance[k] = new GameController.PlayerTransform
                {
                    playerPosition = new Vector3(k, 0, 0),
                    playerRotation = new Quaternion { y = k, w = 1 }
                };
                game.companionInstance[k] = new GameController.CompanionTransform { CompanionPosition = new Vector3(k, 0, 2) };
            }
            Add("PauseBtn", null, game.GamePause);
            // Panels start active; which same-named Replay, Home or Level button a click reaches
            // depends on which panels are active, with earlier panels winning.
            var pause = new GameObject("PausePanel");
            Add("Resume", pause, game.Resume);
            Add("Replay", pause, game.Replay);
            Add("Home", pause, game.Home);
            Add("Level", pause, game.Level);
            var fail = new GameObject("FailPanel");
            Add("Replay", fail, game.Replay);
            Add("Home", fail, game.Home);
            Add("Level", fail, game.Level);
            var clear = new GameObject("ClearPanel");
            Add("Next", clear, game.Next);
            Add("Replay", clear, game.Replay);
            Add("Home", clear, game.Home);
            var review = new GameObject("Review");
            Add("Yes", review, game.PostReview);
            Add("No", review, game.NoPost);
            var help = new GameObject("HelpPanel");
            // Help2 starts hidden as Help1's NextObj; each page's buttons are its children, so
            // they show only with it.
            var first = Add("Help1", help).AddComponent<HelpWindow>();
            var second = Add("Help2", help).AddComponent<HelpWindow>();
            second.gameObject.SetActive(false);
            first.NextObj = second.gameObject;
            Add("HelpNext", first.gameObject, first.Next);
            Add("Skip", first.gameObject, first.Skip);
            Add("Done", second.gameObject, second.Done);
            new GameObject("Left").AddComponent<Text>();
            new GameObject("Total").AddComponent<Text>();
            // Full health until the health command overwrites it.
            new GameObject("Health").AddComponent<Image>().fillAmount = 1f;
            RenderSettings.skybox = new Material();
            new GameObject("Knife").AddComponent<GiftKnife>();
        }
        new GameObject("Music") { tag = "SM" }.AddComponent<MusicController>();
    }

    /// <summary>
    /// A null parent leaves the object at the root.
    /// </summary>
    static GameObject Add(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent?.transform;
        return child;
    }

    static Button Add(string name, GameObject parent, Action click)
    {
        var button = Add(name, parent).AddComponent<Button>();
        button.onClick = click;
        return button;
    }
}
