// The example program does the engine's part: it loads the game scene, reads the player's taps and swipes
// from standard input, one command a line, runs frames after each until the board has settled, and prints
// the screen. "fx" starts the effect-test scene instead. --data DIR sets the folder of the saved progress.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Program drives the game scene or the effect scene from text commands; Run, Print and the
    /// effect-scene methods are public, so they can be called without going through Main.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Arguments are read left to right, so a later --data replaces an earlier one. A
            // trailing --data with no folder is ignored because of the i + 1 check. The ++i skips
            // the folder so it is not read as "fx".
            string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "lanroro-blocks");
            bool fx = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) dataPath = args[++i];
                else if (args[i] == "fx") fx = true;
            }
            // "fx" anywhere in the arguments selects the effect scene, and the game scene is then
            // never loaded.
            if (fx) return RunEffects(dataPath, Console.In, Console.Out);
            Scene scene = Scene.Load(dataPath);
            // The first print comes only after frames have run until the builder, reactor and
            // controller are idle.
            scene.Settle();
            Print(scene, Console.Out);
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                // Blank lines are skipped with no echo, no frames and no print.
                if (line.Trim() == "") continue;
                // Each command is echoed trimmed, so the transcript pairs every command with the
                // screen printed after it.
                Console.Out.WriteLine("> " + line.Trim());
                // An error answer is printed, but the scene still settles and prints as it does
                // after a successful command.
                string error = Run(scene, line);
                if (error != null) Console.Out.WriteLine("error: " + error);
                scene.Settle();
                Print(scene, Console.Out);
            }
            return 0;
        }

        /// <summary>Carries out one command; answers an error, or null.</summary>
        public static string Run(Scene scene, string line)
        {
            // Splitting on both spaces and tabs, with empty entries removed, makes "tap
            // StartHint" two words. A line with no words leaves the array empty, and words[0] then
            // throws IndexOutOfRangeException, which is answered below.
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // Missing arguments such as "swipe 1 2" index past the array, and non-numeric
                // arguments throw FormatException from the parse calls. Only these two kinds of
                // exception become the "cannot read" answer; any other exception leaves Run.
                switch (words[0])
                {
                    case "tap":
                        return Tap(scene, words);
                    case "swipe":
                        return Swipe(scene, int.Parse(words[1]), int.Parse(words[2]), words[3]);
                    case "press":
                        // Find answers null when the object exists, so the ?? operator calls Press
                        // only then. Otherwise the "no object named" message is the answer.
                        return Find(scene, words[1], out GameObject pressed) ?? Press(pressed);
                    case "enable":
                    case "disable":
                        // Both words share this branch, and words[0] picks the active state. A
                        // missing object leaves the scene untouched.
                        string missing = Find(scene, words[1], out GameObject target);
                        if (missing == null) target.SetActive(words[0] == "enable");
                        return missing;
                    case "wait":
                        // The invariant culture makes "0.5" parse the same under any locale.
                        Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                        return null;
                    default:
                        return "unknown command " + words[0] + " (tap, swipe, press, enable, disable, wait)";
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // The answer quotes the trimmed line as it was typed.
                return "cannot read \"" + line.Trim() + "\"";
            }
        }

        /// <summary>
        /// Scene.Add overwrites the dictionary entry on a repeated name, so a name finds the last
        /// object added under it.
        /// </summary>
        static string Find(Scene scene, string name, out GameObject found)
        {
            return scene.objects.TryGetValue(name, out found) ? null : "no object named " + name;
        }

        /// <summary>
        /// Any object carrying a tk2dUIItem counts as a button. Press is called without looking at
        /// the item's enabled flag, which Tap does check.
        /// </summary>
        static string Press(GameObject pressed)
        {
            tk2dUIItem item = pressed.GetComponent<tk2dUIItem>();
            if (item == null) return pressed.name + " is not a button";
            item.Press();
            return null;
        }

        /// <summary>A button that sends its method to the board object.</summary>
        static string Tap(Scene scene, string[] words)
        {
            // The same word names the object whose button state is checked and the BoardBuilder
            // method to call.
            string name = words[1];
            GameObject buttonObject;
            // The command is refused only when an object with this name exists, has a tk2dUIItem,
            // and that item is disabled. For example, after ButtonManager.SetButton(StartHint,
            // false), "tap StartHint" answers "the StartHint button is off". Names with no such
            // object go straight to the method search.
            if (scene.objects.TryGetValue(name, out buttonObject) && buttonObject.GetComponent<tk2dUIItem>() != null && !buttonObject.GetComponent<tk2dUIItem>().enabled)
                return "the " + name + " button is off";
            List<object> values = new List<object>();
            // The words after the name become boxed ints in order, so "tap X 2 3" gives [2, 3].
            for (int i = 2; i < words.Length; i++) values.Add(int.Parse(words[i]));
            // Overloads are tried in the order reflection returns them, and the first one that
            // fits is called.
            foreach (MethodInfo method in typeof(BoardBuilder).GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (method.Name != name) continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] call = values.ToArray();
                // A method taking a single tk2dUIItem always receives scene.button, whatever
                // numbers were typed. Any other method must take exactly as many parameters as
                // numbers were given; only the count is compared.
                if (parameters.Length == 1 && parameters[0].ParameterType == typeof(tk2dUIItem)) call = new object[] { scene.button };
                else if (parameters.Length != values.Count) continue;
                try
                {
                    // An exception thrown inside the method arrives wrapped in
                    // TargetInvocationException. The inner exception is logged, and the tap still
                    // answers null.
                    method.Invoke(scene.builder, call);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return null;
            }
            // For example, "tap StepHint 1" against a StepHint that takes no parameters answers
            // "the board has no button StepHint taking 1 numbers".
            return "the board has no button " + name + " taking " + values.Count + " numbers";
        }

        /// <summary>Presses the block in column x, row y and drags it one cell towards the direction.</summary>
        static string Swipe(Scene scene, int x, int y, string direction)
        {
            // Each direction becomes a world-space unit vector, with up as +y.
            Vector3 way;
            switch (direction)
            {
                case "left": way = new Vector3(-1, 0, 0); break;
                case "right": way = new Vector3(1, 0, 0); break;
                case "up": way = new Vector3(0, 1, 0); break;
                case "down": way = new Vector3(0, -1, 0); break;
                default: return "a swipe goes left, right, up or down";
            }
            // Column and row are checked against the board size before matrix[x][y] is indexed. A
            // null matrix means the board has not been built yet.
            if (scene.board.matrix == null || x < 0 || y < 0 || x >= scene.board.columns || y >= scene.board.rows) return "no cell " + x + " " + y;
            GameObject block = scene.board.matrix[x][y].gameObject;
            Vector3 from = block.transform.position;
            // The press lands on the block's own position. One engine frame runs after the press
            // and another after the move one unit away.
            Engine.MouseDown(block, from);
            Engine.Frame();
            Engine.MouseMove(from + way);
            Engine.Frame();
            // No frame runs after the release here; Main's Settle runs the frames that follow.
            Engine.MouseUp();
            return null;
        }

        public static void Print(Scene scene, TextWriter output)
        {
            // BoardText is empty until the board's matrix exists.
            output.Write(scene.BoardText());
            // Only HintLabel1 is printed, not HintLabel2. Each value is the tk2dTextMesh text of
            // the object with that name.
            output.WriteLine("level: " + scene.Label("LevelLabel") + "  move: " + scene.Label("MoveLabel") + "  hints: " + scene.Label("HintLabel1"));
            List<string> showing = new List<string>();
            // Every listed name is added by Scene.Make, so Showing finds each one. The guide
            // panels count only when their toggle is also on.
            foreach (string panel in new[] { "GameOver", "LevelClear", "HUDLevelClear", "Shop", "ChallengePanel", "FirstChallengeText", "SecondChallengeText", "Guide2", "Guide3", "Guide6", "Ring" })
                if (scene.Showing(panel) && (!panel.StartsWith("Guide") || scene.objects[panel].GetComponent<tk2dUIToggleButton>().IsOn))
                    showing.Add(panel);
            // The current hint's swap is shown as "hint x1,y1-x2,y2" whenever the builder holds
            // one.
            if (scene.builder.nowHint != null && scene.builder.nowHint.oneHint != null)
            {
                Model.Move move = scene.builder.nowHint.oneHint;
                showing.Add("hint " + move.x1 + "," + move.y1 + "-" + move.x2 + "," + move.y2);
            }
            output.WriteLine("showing: " + (showing.Count == 0 ? "-" : string.Join(", ", showing)));
            // Print and PrintEffects share this list and clear it. Each report therefore appears
            // once, after the command during which it was added.
            foreach (string report in Engine.reports) output.WriteLine("  " + report);
            Engine.reports.Clear();
        }

        /// <summary>The effect-test scene: FxmTestSingleMain with three effect prefabs; "gui Before" and
        /// "gui After" press its buttons.</summary>
        public static int RunEffects(string dataPath, TextReader input, TextWriter output)
        {
            // One frame runs before the first print, so the effect scene has been activated and
            // updated once.
            FxmTestSingleMain main = EffectScene(dataPath);
            Engine.Frame();
            PrintEffects(main, output);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                // This splits on single spaces only: "gui  Before" yields three words and falls
                // through to the error. A blank line gives words[0] == "" and is skipped.
                string[] words = line.Trim().Split(' ');
                if (words[0] == "") continue;
                output.WriteLine("> " + line.Trim());
                // Both gui and wait need exactly one argument.
                if (words[0] == "gui" && words.Length == 2) Engine.ClickGUI(words[1]);
                else if (words[0] == "wait" && words.Length == 2) Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                else output.WriteLine("error: unknown command (gui Before, gui After, wait <seconds>)");
                // A frame runs after every command, including rejected ones.
                Engine.Frame();
                PrintEffects(main, output);
            }
            return 0;
        }

        public static FxmTestSingleMain EffectScene(string dataPath)
        {
            // Same start-up order as Scene.Load: the data folder is set, then the engine is reset.
            Engine.dataPath = dataPath;
            Engine.Reset();
            GameObject go = new GameObject("FxmTestSingleMain");
            // The object stays inactive until every field below is set, and it is activated only
            // at the end.
            go.SetActive(false);
            FxmTestSingleMain main = go.AddComponent<FxmTestSingleMain>();
            main.m_EffectPrefabs = new GameObject[3];
            string[] names = { "Spark", "Smoke", "Flash" };
            for (int i = 0; i < names.Length; i++)
            {
                main.m_EffectPrefabs[i] = Engine.Prefab(names[i]);
                // Each prefab gets a "<name>Particles" child. PrintEffects counts only parentless
                // objects, so these children never count as copies.
                Engine.Prefab(names[i] + "Particles").transform.parent = main.m_EffectPrefabs[i].transform;
            }
            // Three copies per creation, scale 1 and random range 10.
            main.m_nCreateCount = 3;
            main.m_fCreateScale = 1f;
            main.m_fRandomRange = 10f;
            main.m_EffectGUIText = go.AddComponent<GUIText>();
            go.SetActive(true);
            return main;
        }

        static void PrintEffects(FxmTestSingleMain main, TextWriter output)
        {
            // m_nIndex selects the current prefab and is printed with that prefab's name.
            output.WriteLine("index: " + main.m_nIndex + " (" + main.m_EffectPrefabs[main.m_nIndex].name + ")  count: " + main.m_nCreateCount + "  scale: " + main.m_fCreateScale + "  range: " + main.m_fRandomRange);
            foreach (GameObject prefab in main.m_EffectPrefabs)
            {
                int copies = 0;
                foreach (GameObject go in Engine.SceneObjects())
                    if (go.name == prefab.name && go.transform.parent == null) copies++;
                // Prefabs with no parentless object bearing their name are left out.
                if (copies > 0) output.WriteLine("  " + copies + " copies of " + prefab.name);
            }
            foreach (string report in Engine.reports) output.WriteLine("  " + report);
            Engine.reports.Clear();
        }
    }
}
