// The scenes the game's build settings hold, built as their scene files would hold them (no Unity scenes here):
// the root objects and the inspector values the code needs, and nothing more.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.Register(0, "StartGame", BuildStartGame);
            SceneManager.Register(1, "Main", BuildMain);
            SceneManager.Register(2, "Fight", BuildFight);
        }

        static GameObject Root(string name, string tag = null)
        {
            var go = new GameObject(name);
            if (tag != null) go.tag = tag;
            return go;
        }

        static void BuildStartGame()
        {
            Inspector.Add<StartGame>(Root("StartGame"));
        }

        static void BuildMain()
        {
        }

        static void BuildFight()
        {
        }
    }
}
