// Does the host's part: builds the scenes, plays them at 60 frames a second and reads commands
// from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Invariant culture makes float.Parse read the seconds of a command, and the "F2" formats in
// Report write numbers, with a dot whatever the machine's locale is.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Application.LoadLevel("Game");
// LoadLevel only takes effect at the end of a frame, so this step builds the Game scene; its
// scripts get Start on the next step.
Engine.Step();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) {
        continue;
    }
    // Looked up again for each command, because a load replaces the scene's LevelManager with a
    // new one.
    LevelManager levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    switch (words[0]) {
        case "load":
            levelManager.LoadLevel(string.Join(" ", words.Skip(1)));
            Engine.Step();
            break;
        case "quit":
            levelManager.QuitRequest();
            break;
        case "gizmos":
            Engine.DrawGizmos();
            break;
        default:
            // Any other first word is a plus-joined key list such as "LeftArrow+Space", or "wait"
            // for no keys; every key not named is released, so a key is held only for that
            // command.
            string[] keys = words[0] == "wait" ? new string[0] : words[0].Split('+');
            foreach (KeyCode key in Enum.GetValues<KeyCode>()) {
                Input.SetKey(key, keys.Contains(key.ToString()));
            }
            // The second word is in seconds: "0.5" gives Math.Round(30), which is 30 frames. A
            // quit during the run stops it early.
            for (int frame = 0; frame < Math.Round(float.Parse(words[1]) * 60) && !Application.quitRequested; frame++) {
                Engine.Step();
            }
            break;
    }
    Console.WriteLine(Report());
}

static string Report() {
    string head = Application.loadedLevelName + " t=" + Time.time.ToString("F2");
    // Off the Game scene this expects a ScoreCheck, as in the Win Screen, and flattens its
    // newlines so the report stays on one line.
    if (Application.loadedLevelName != "Game") {
        return head + " " + Object.FindObjectsOfType<ScoreCheck>()[0].gameObject.GetComponent<Text>().text.Replace('\n', ' ');
    }
    PlayerShip player = Object.FindObjectsOfType<PlayerShip>()[0];
    return head + " x=" + player.transform.position.x.ToString("F2") + " health=" + player.health
        + " lives=" + GameObject.Find("LivesMonitor").GetComponent<Text>().text
        + " score=" + GameObject.Find("ScoreMaster").GetComponent<Text>().text
        + " enemies=" + Object.FindObjectsOfType<Enemy>().Length;
}
