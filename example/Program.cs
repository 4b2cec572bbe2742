// The start: the host's part that Unity's player would play. It builds scene 0, turns each typed command into the
// player's input and frames, and prints the screen after each: a line "name: text" for each active Text that has text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Begin(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        Console.Write(Screen());
        while (!Host.stopped)
        {
            Command(Console.ReadLine() ?? "quit");
            Console.Write(Screen());
        }
    }

    // A new run: PlayerPrefs from the file (null: memory only), scene 0 loaded, and its first frames run.
    public static void Begin(string prefsFile)
    {
        Host.Start(Scene0.Build, prefsFile);
        Command("wait 0.4");
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.Length > 0 ? words[0] : "";
        var argument = words.Length == 2 ? words[1] : null;
        if (command == "right" && argument == null)
        {
            Host.Press(KeyCode.RightArrow);
            Host.Frame();
        }
        else if (command == "swipe" && (argument == "left" || argument == "right"))
        {
            Host.TouchScreen(TouchPhase.Began, new Vector2(500, 800));
            Host.Frame();
            Host.TouchScreen(TouchPhase.Ended, new Vector2(argument == "left" ? 200 : 800, 800));
            Host.Frame();
        }
        else if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0 && !Host.stopped; frame--) Host.Frame();
        }
        else if (command == "click" && argument != null)
        {
            Click(argument);
        }
        else if (command == "close" && argument == null)
        {
            var game = GameManager.instance;
            foreach (var panel in new[] { game.youDontHaveEnoughEnergy, game.upgradePanel, game.youEarnedNewTierLevelPanel, game.youRestartedGamePanel,
                game.rateusPanel, game.restartPanel, game.specificPlazmaPanel, game.comeBackBonusPanel, game.notEnoughPlazmaPanel })
            {
                panel.SetActive(false);
            }
            Host.Frame();
        }
        else if (command == "quit" && argument == null)
        {
            Host.Press(KeyCode.Escape);
            Host.Frame();
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    // Presses a button that is on screen now.
    static void Click(string name)
    {
        var button = UnityEngine.Object.FindObjectsOfType(typeof(Button)).Cast<Button>()
            .FirstOrDefault(b => b.gameObject.name == name && b.gameObject.activeInHierarchy);
        if (button == null)
        {
            Console.WriteLine("no button on screen: " + name);
            return;
        }
        button.onClick.Invoke();
        Host.Frame();
    }

    public static string Screen() =>
        string.Concat(UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>()
            .Where(text => text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
            .Select(text => text.gameObject.name + ": " + text.text + "\n")) + "--\n";
}
