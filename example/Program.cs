/*
 * Drives the dice game from the console. BuildScene makes the roller, its menus and its buttons as
 * nested GameObjects and fills DiceRoller's public fields. Main then runs one frame and reads
 * commands line by line. A line naming a button clicks the GameObject read from the DiceRoller
 * field of that name, "wait S" runs S seconds of frames, and pause or resume sends the pause
 * message. Each command is followed by one more frame and a status line listing the clickable
 * buttons and the Remove Ads label.
 */
using System;
using System.Linq;
using Assets.Scripts.Interface;
using Assets.Scripts.PlayerControlls;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part, builds the objects the game's scene would hold, and takes one
/// command a line from standard input.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each name is both a console command and the exact name of a public GameObject field of
    /// DiceRoller, which Button reads by reflection; Clickable lists names in this order.
    /// </summary>
    private static readonly string[] Buttons =
    {
        "ButtonRoll", "ButtonManagerOverride", "ButtonSettings", "ButtonRemoveAds", "ButtonWebsite", "ButtonMoreApps", "ButtonSettingsBack"
    };

    public static void Main(string[] args)
    {
        // Only a first argument of exactly "Android" matters, and it is set before the scene is
        // built and its first frame runs; anything else keeps the default platform.
        if (args.Length > 0 && args[0] == "Android")
        {
            Application.platform = RuntimePlatform.Android;
        }
        DiceRoller roller = BuildScene();
        // One frame runs here so that every behaviour gets Start before the first command is read.
        Host.Run(Host.FixedStep);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The line is split on single spaces, so "wait 2" gives two words, while "wait  2"
            // gives three and falls through to the help text.
            string[] words = line.Split(' ');
            float seconds;
            if (Buttons.Contains(line))
            {
                // Click refuses a button whose lossyScale, taken with all its parents, has a zero
                // component, so a button inside a hidden group counts as hidden too.
                if (!Host.Click(Button(roller, line)))
                {
                    Console.WriteLine(line + " is hidden: not clicked");
                }
            }
            else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out seconds))
            {
                // Frames are counted at the fixed step, so "wait 1.5" runs Round(1.5 / 0.02) = 75
                // frames.
                Host.Run(seconds);
            }
            else if (line == "pause" || line == "resume")
            {
                Host.Pause(line == "pause");
            }
            else
            {
                Console.WriteLine("Commands: " + string.Join(", ", Buttons) + ", wait S, pause, resume");
            }
            // This extra frame lets Update react to the command before the status line is printed.
            Host.Run(Host.FixedStep);
            // Newlines in the label are replaced so the status stays on one line, e.g. "Remove
            // Ads\nBilling Disabled" prints as "Remove Ads Billing Disabled".
            Console.WriteLine("Clickable: " + Clickable(roller) + " | Remove Ads label: " + roller.TextMeshRemoveAds.text.Replace("\n", " "));
        }
    }

    /// <summary>
    /// The names of the buttons that a click would reach now.
    /// </summary>
    public static string Clickable(DiceRoller roller)
    {
        // The result is an empty string when nothing can be clicked, as while a die is rolling.
        return string.Join(" ", Buttons.Where(name => Host.IsClickable(Button(roller, name))));
    }

    private static GameObject Button(DiceRoller roller, string name)
    {
        return (GameObject)typeof(DiceRoller).GetField(name).GetValue(roller);
    }

    /// <summary>
    /// Makes what the scene holds and sets every public field of DiceRoller. The roller stands a
    /// little above and behind the origin, so a throw along its forward axis goes toward it.
    /// </summary>
    public static DiceRoller BuildScene()
    {
        DiceRoller roller = new GameObject("DiceRoller").AddComponent<DiceRoller>();
        roller.transform.position = new Vector3(0, 1, -3);
        // Instantiate names copies "Dice(Clone)", which is how the tests tell thrown dice from
        // this prefab.
        roller.PrefabDice = new GameObject("Dice");
        roller.PrefabDice.AddComponent<Rigidbody>();
        roller.TextMeshTitle = Part("TextMeshTitle", null);
        roller.TextMeshTitle.AddComponent<TextMesh>();

        // This group is the parent of both Roll and ManagerOverride, so a zero scale on it hides
        // both through their lossyScale.
        roller.OuterButtonGameMenu = Part("OuterButtonGameMenu", null);
        roller.OuterButtonRoll = Part("OuterButtonRoll", roller.OuterButtonGameMenu);
        roller.ButtonRoll = ButtonIn("ButtonRoll", roller.OuterButtonRoll);
        roller.OuterButtonManagerOverride = Part("OuterButtonManagerOverride", roller.OuterButtonGameMenu);
        roller.ButtonManagerOverride = ButtonIn("ButtonManagerOverride", roller.OuterButtonManagerOverride);

        roller.OuterButtonSettings = Part("OuterButtonSettings", null);
        roller.ButtonSettings = ButtonIn("ButtonSettings", roller.OuterButtonSettings);

        roller.OuterSettingsMenu = Part("OuterSettingsMenu", null);
        roller.ButtonRemoveAds = ButtonIn("ButtonRemoveAds", roller.OuterSettingsMenu);
        // The label is a child of the Remove Ads button, so it shares that button's visibility.
        roller.TextMeshRemoveAds = Part("TextMeshRemoveAds", roller.ButtonRemoveAds).AddComponent<TextMesh>();
        roller.ButtonWebsite = ButtonIn("ButtonWebsite", roller.OuterSettingsMenu);
        roller.ButtonMoreApps = ButtonIn("ButtonMoreApps", roller.OuterSettingsMenu);
        roller.ButtonSettingsBack = ButtonIn("ButtonSettingsBack", roller.OuterSettingsMenu);
        return roller;
    }

    /// <summary>
    /// A null parent makes a root object, and each new GameObject joins Host's scene in its
    /// constructor.
    /// </summary>
    private static GameObject Part(string name, GameObject parent)
    {
        GameObject part = new GameObject(name);
        part.transform.parent = parent == null ? null : parent.transform;
        return part;
    }

    /// <summary>
    /// The GenericButton component is what receives OnMouseDown when Host.Click reaches this
    /// object.
    /// </summary>
    private static GameObject ButtonIn(string name, GameObject parent)
    {
        GameObject button = Part(name, parent);
        button.AddComponent<GenericButton>();
        return button;
    }
}
