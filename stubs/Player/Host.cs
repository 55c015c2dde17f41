// Stand-in for the Unity player: loads the first scene, runs the frame loop, delivers taps, typing and
// swipes, and reads the screen back as text. The console (Program) and the tests drive it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using Lean.Touch;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
    public class Host
    {
        /// <summary>The first scene: GameManager with its inspector values (assets from Resources).</summary>
        public const string FirstScene = "GameManager: GameManager(resourceLoadType=ResourceLoad)";

        /// <summary>The scene's other objects that scripts look up by name (CountdownBoardManager's board template).</summary>
        public static readonly string[] SceneObjects = { "GameRoot", "  Timers/CountdownBoard: CountdownBoard" };

        /// <summary>Where the windows live (see UIManager.init); paths given to the host start below it.</summary>
        public const string UIRootPath = "UIRoot/Camera/UIScaleRoot";

        /// <summary>Wall-clock milliseconds each frame takes at least, so server replies can arrive while frames run.</summary>
        public int FrameMs = 5;

        public GameObject GameManagerObject { get; private set; }

        public List<Exception> Exceptions { get { return PlayerLoop.Exceptions; } }

        public bool QuitRequested { get { return Application.quitRequested; } }

        /// <summary>resources: the Resources folder (null keeps the engine's default, the repo's Resources/).</summary>
        public Host(string resources = null)
        {
            if (!string.IsNullOrEmpty(resources))
                Resources.Root = resources;
        }

        /// <summary>Loads the first scene as the player does (GameManager wakes with its inspector values), then runs one frame.</summary>
        public void Start()
        {
            PlayerLoop.Reset();
            Application.isPlaying = true;
            DropSingletons(Assembly.Load("Game"));
            Object.Instantiate(PrefabLayout.Parse(SceneObjects, "first scene")).name = "GameRoot";
            GameObject scene = PrefabLayout.Parse(new[] { FirstScene }, "first scene");
            GameManagerObject = (GameObject)Object.Instantiate(scene);
            GameManagerObject.name = "GameManager";
            Frames(1);
        }

        /// <summary>
        /// Each start is a new run of the player, as a new process would be: the game's Singleton&lt;T&gt;
        /// instances left by an earlier start in this process are dropped.
        /// </summary>
        private static void DropSingletons(Assembly game)
        {
            System.Type singleton = game.GetType("Singleton`1");
            foreach (System.Type t in game.GetTypes())
            {
                if (!t.IsClass || t.IsAbstract || t.ContainsGenericParameters || t.GetConstructor(System.Type.EmptyTypes) == null)
                    continue;
                FieldInfo field = singleton.MakeGenericType(t).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
                field.SetValue(null, null);
            }
        }

        public void Frames(int n)
        {
            for (int i = 0; i < n && !Application.quitRequested; i++)
                Frame();
        }

        private void Frame()
        {
            PlayerLoop.RunFrame();
            if (FrameMs > 0)
                Thread.Sleep(FrameMs);
        }

        /// <summary>Runs frames until an active object shows at path (below the UI root); false if maxFrames ran out.</summary>
        public bool WaitFor(string path, int maxFrames = 300)
        {
            for (int i = 0; i < maxFrames && !Application.quitRequested; i++)
            {
                if (Find(path) != null)
                    return true;
                Frame();
            }
            return Find(path) != null;
        }

        /// <summary>
        /// The active object at path below the UI root (or below a widget tree that the game left at the
        /// top of the scene, as a message box instantiated without a parent), or null. A path is names
        /// joined by '/'; "name[n]" picks the n-th (from 0) active child of that name, as Screen numbers them.
        /// </summary>
        public GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            GameObject ui = GameObject.Find(UIRootPath);
            Transform t = ui != null && ui.activeInHierarchy ? Descend(ui.transform, parts, 0) : null;
            foreach (GameObject top in TopWidgets())
                if (t == null && top.name == parts[0])
                    t = Descend(top.transform, parts, 1);
            return t == null ? null : t.gameObject;
        }

        private static Transform Descend(Transform t, string[] parts, int from)
        {
            for (int i = from; i < parts.Length && t != null; i++)
                t = Child(t, parts[i]);
            return t;
        }

        /// <summary>Widget trees that the game left at the top of the scene, as a message box instantiated without a parent.</summary>
        private static List<GameObject> TopWidgets()
        {
            List<GameObject> tops = new List<GameObject>();
            foreach (GameObject go in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
                if (go.activeInHierarchy && go.name != "UIRoot" && go.GetComponentInChildren<UIWidget>() != null)
                    tops.Add(go);
            return tops;
        }

        private static Transform Child(Transform parent, string part)
        {
            string name = part;
            int index = 0;
            int open = part.LastIndexOf('[');
            if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out index))
                name = part.Substring(0, open);
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform c = parent.GetChild(i);
                if (c.name == name && c.gameObject.activeInHierarchy && index-- == 0)
                    return c;
            }
            return null;
        }

        /// <summary>A tap on the object at path as NGUI delivers it (UICamera.Tap), then one frame. False if nothing there takes it.</summary>
        public bool Tap(string path)
        {
            bool taken = UICamera.Tap(Find(path));
            Frame();
            return taken;
        }

        /// <summary>Types text into the UIInput at path (its onChange runs), then one frame. False if there is none.</summary>
        public bool Type(string path, string text)
        {
            GameObject go = Find(path);
            UIInput input = go == null ? null : go.GetComponent<UIInput>();
            if (input == null)
                return false;
            input.value = text;
            Frame();
            return true;
        }

        /// <summary>A finger swipe (left, right, up or down) through Lean Touch, then one frame.</summary>
        public bool Swipe(string direction)
        {
            Vector2 delta;
            switch (direction.ToLowerInvariant())
            {
                case "left": delta = new Vector2(-300f, 0f); break;
                case "right": delta = new Vector2(300f, 0f); break;
                case "up": delta = new Vector2(0f, 300f); break;
                case "down": delta = new Vector2(0f, -300f); break;
                default: return false;
            }
            LeanTouch.Swipe(delta);
            Frame();
            return true;
        }

        /// <summary>
        /// The screen as text: the active objects below the UI root as an indented tree, each with what a
        /// player sees on it (label text in quotes, &lt;sprite&gt;, [x]/[ ] toggle, input="...", (button));
        /// branches with nothing to see are left out.
        /// </summary>
        public string Screen()
        {
            GameObject root = GameObject.Find(UIRootPath);
            if (root == null || !root.activeInHierarchy)
                return "(no UI root)\n";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < root.transform.childCount; i++)
                Print(root.transform, i, 0, sb);
            foreach (GameObject top in TopWidgets())
                Print(top.transform, -1, 0, sb);
            return sb.ToString();
        }

        /// <summary>Prints parent's child at childIndex (or parent itself for -1) and what shows below it.</summary>
        private static bool Print(Transform parent, int childIndex, int depth, StringBuilder sb)
        {
            Transform t = childIndex < 0 ? parent : parent.GetChild(childIndex);
            if (!t.gameObject.activeInHierarchy)
                return false;
            int n = 0;
            for (int i = 0; i < childIndex; i++)
                if (parent.GetChild(i).name == t.name && parent.GetChild(i).gameObject.activeInHierarchy)
                    n++;
            int start = sb.Length;
            string shown = Shown(t.gameObject);
            sb.Append(' ', depth * 2).Append(t.name);
            if (n > 0)
                sb.Append('[').Append(n).Append(']');
            sb.Append(shown).Append('\n');
            bool any = shown.Length > 0;
            for (int i = 0; i < t.childCount; i++)
                any |= Print(t, i, depth + 1, sb);
            if (!any)
                sb.Length = start;
            return any;
        }

        private static string Shown(GameObject go)
        {
            StringBuilder sb = new StringBuilder();
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
                sb.Append(" <").Append(sprite.spriteName).Append('>');
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null)
                sb.Append(toggle.value ? " [x]" : " [ ]");
            UIInput input = go.GetComponent<UIInput>();
            if (input != null)
                sb.Append(" input=\"").Append(input.value).Append('"');
            UIButton button = go.GetComponent<UIButton>();
            if (button != null)
                sb.Append(button.isEnabled ? " (button)" : " (button, disabled)");
            return sb.ToString();
        }

        /// <summary>Ends the run as the player does: OnApplicationQuit to every script, then every object goes.</summary>
        public void Quit()
        {
            PlayerLoop.Broadcast("OnApplicationQuit");
            PlayerLoop.Reset();
            GameManagerObject = null;
        }
    }
}
