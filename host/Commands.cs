// The host's console: step N, click NAME (a map tile: a mouse press on it), drag FROM TO, key K, show, quit (NAME#k names the k-th object of that name or path end).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    public static class Commands
    {
        /// <summary>Runs one command line; false on quit.</summary>
        public static bool Run(string line, TextWriter output)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "step":
                    EngineLoop.Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
                    break;
                case "click":
                    // The name may hold spaces (a map tile is named "(x, y) id").
                    var target = Find(words.Length > 2 ? new[] { words[0], string.Join(" ", words, 1, words.Length - 1) } : words, 1, output);
                    if (target == null) break;
                    // A scene object with a collider (a map tile) takes the mouse: pressed on its screen point, held a frame, released.
                    if (!(target.transform is RectTransform) && target.GetComponentInChildren<Collider>() != null)
                    {
                        Vector2 at = PointerDriver.ScreenPosition(target);
                        Input.SetMouse(at, true);
                        EngineLoop.Frames(2);
                        Input.SetMouse(at, false);
                        EngineLoop.Frame();
                    }
                    else if (!PointerDriver.Click(target)) output.WriteLine("nothing took the click on " + words[1]);
                    break;
                case "drag":
                    GameObject from = Find(words, 1, output), to = Find(words, 2, output);
                    if (from != null && to != null) PointerDriver.Drag(from, to);
                    break;
                case "key":
                    if (words.Length > 1 && Enum.TryParse(words[1], true, out KeyCode key)) { Input.PressKey(key); EngineLoop.Frame(); }
                    else output.WriteLine("unknown key");
                    break;
                case "show":
                    output.WriteLine(PointerDriver.Show());
                    break;
                case "quit":
                    return false;
                default:
                    output.WriteLine("commands: step N | click NAME | drag FROM TO | key K | show | quit");
                    break;
            }
            return true;
        }

        static GameObject Find(string[] words, int i, TextWriter output)
        {
            if (words.Length <= i) { output.WriteLine("name missing"); return null; }
            // NAME#k: the k-th active object of that name, in the order they were made (e.g. the grid's cells); the name
            // may end a path ("Cemetery(Clone)/image#1").
            int hash = words[i].LastIndexOf('#');
            var go = hash > 0 && int.TryParse(words[i].Substring(hash + 1), out int k)
                ? System.Linq.Enumerable.ElementAtOrDefault(System.Linq.Enumerable.Where(UnityEngine.Object.FindObjectsOfType<Transform>(), t => Named(t, words[i].Substring(0, hash))), k - 1)?.gameObject
                : GameObject.Find(words[i]);
            if (go == null) output.WriteLine("no active object named " + words[i]);
            return go;
        }

        static bool Named(Transform t, string path)
        {
            int slash = path.LastIndexOf('/');
            if (slash < 0) return t.name == path;
            return t.name == path.Substring(slash + 1) && t.parent != null && Named(t.parent, path.Substring(0, slash));
        }
    }
}
