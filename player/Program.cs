using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace AcientSoldier.Player
{
    /// <summary>
    /// Does the Unity player's part: starts at the title scene, runs the frames and takes one command a
    /// line from standard input (click PATH, slide PATH VALUE, pick PATH INDEX, wait SECONDS), printing
    /// the screen after each. A path names objects from the top of the scene; the rows of a list are
    /// named by their index under their parent.
    /// </summary>
    public static class ConsolePlayer
    {
        public const float FrameTime = 0.02f;

        static void Main()
        {
            Start();
            Console.WriteLine(Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "") continue;
                Console.WriteLine();
                Console.WriteLine("> " + line);
                Console.WriteLine(Run(line) ?? Screen());
            }
        }

        public static void Start()
        {
            Engine.sceneBuilder = Scenes.Build;
            SceneManager.LoadSceneAsync("title");
            Wait(0.1f);
        }

        /// <summary>Carries out one command and runs the frames of a tenth of a second; returns what went wrong, or null.</summary>
        public static string Run(string command)
        {
            string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            GameObject target = words.Length > 1 ? Find(words[1]) : null;
            switch (words[0])
            {
                case "click" when target?.GetComponent<Button>() is Button button && button.interactable:
                    Engine.Run(button.onClick.Invoke);
                    break;
                case "slide" when words.Length == 3 && target?.GetComponent<Slider>() is Slider slider:
                    Engine.Run(() => slider.value = float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "pick" when words.Length == 3 && target?.GetComponent<Dropdown>() is Dropdown dropdown:
                    Engine.Run(() => dropdown.value = int.Parse(words[2]));
                    break;
                case "wait" when words.Length == 2:
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                case "slide":
                case "pick":
                    return "nothing to " + words[0] + " at " + (words.Length > 1 ? words[1] : "(no path)");
                default:
                    return "commands: click PATH, slide PATH VALUE, pick PATH INDEX, wait SECONDS";
            }
            Wait(0.1f);
            return null;
        }

        public static void Wait(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++) Engine.Step(FrameTime);
        }

        /// <summary>The active object at path, or null.</summary>
        public static GameObject Find(string path)
        {
            GameObject found = null;
            foreach (string part in path.Split('/'))
            {
                List<GameObject> level = found == null ? Engine.roots.ToList() : Children(found);
                found = int.TryParse(part, out int index) ? level.ElementAtOrDefault(index) : level.FirstOrDefault(go => go.name == part);
                if (found == null || !found.activeSelf) return null;
            }
            return found;
        }

        /// <summary>Every active text with its path, the buttons with their labels, the sliders and dropdowns with their values, and the plain objects shown (backgrounds, fire).</summary>
        public static string Screen()
        {
            List<string> lines = new List<string>();
            foreach (GameObject root in Engine.roots.ToList()) Describe(root, root.name, lines);
            return string.Join("\n", lines);
        }

        static void Describe(GameObject go, string path, List<string> lines)
        {
            if (!go.activeSelf) return;
            if (go.GetComponent<Button>() is Button button)
            {
                lines.Add(path + " [" + button.GetComponentInChildren<Text>()?.text + "]" + (button.interactable ? "" : " (disabled)"));
                return;
            }
            if (go.GetComponent<Slider>() is Slider slider) lines.Add(path + " = " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            else if (go.GetComponent<Dropdown>() is Dropdown dropdown) lines.Add(path + " = " + dropdown.options.ElementAtOrDefault(dropdown.value)?.text);
            else if (go.GetComponent<Text>() is Text text) { if (text.text != "") lines.Add(path + ": " + text.text.Replace("\n", " / ")); }
            else if (go.transform.childCount == 0 && go.GetComponent<MonoBehaviour>() == null) lines.Add(path);
            List<GameObject> children = Children(go);
            for (int i = 0; i < children.Count; i++)
                Describe(children[i], path + "/" + (children[i].name.EndsWith("(Clone)") ? i.ToString() : children[i].name), lines);
        }

        static List<GameObject> Children(GameObject go) => Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToList();
    }
}
