// The host's console: step N, click NAME, drag FROM TO, key K, show, quit.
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
                    var target = Find(words, 1, output);
                    if (target != null && !PointerDriver.Click(target)) output.WriteLine("nothing took the click on " + words[1]);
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
            var go = GameObject.Find(words[i]);
            if (go == null) output.WriteLine("no active object named " + words[i]);
            return go;
        }
    }
}
