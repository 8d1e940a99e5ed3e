using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    private bool flag;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The load starts in the first Update, not in Start, and the flag keeps it to a single
        // call.
        if (!flag)
        {
            Loader.LoadSceneAsync(Loader.Scenes.Main);
            flag = true;
        }
    }
}
