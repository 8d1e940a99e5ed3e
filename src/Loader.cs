using UnityEngine;
using UnityEngine.SceneManagement;

public static class Loader
{
    public enum Scenes {
        StartGame,
        Main,
        Fight
    }

    /// <summary>
    /// The enum value is cast to a build index, so member order must match the scene order in the
    /// build settings.
    /// </summary>
    public static AsyncOperation LoadSceneAsync(Scenes scene, LoadSceneMode mode = LoadSceneMode.Single) {
        // mode 切场景时 用来 控制 已有场景的 释放
        // mode single 会释放已有的所有场景，并且新场景会是 main
        // mode additive 会保留已有场景，新场景不会变成 main

        return SceneManager.LoadSceneAsync((int)scene, mode);
    }

    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) {
        return SceneManager.LoadSceneAsync(sceneName, mode);
    }

    public static T Get<T>(string file) where T : UnityEngine.Object {
        return Resources.Load<T>(file);
    }

    public static T GetUIFx<T>(string file) where T : UnityEngine.Object {
        // Paths are relative to a Resources folder; a missing asset yields null rather than an
        // exception.
        return Resources.Load<T>("Prefab/UI/" + file);
    }
}
