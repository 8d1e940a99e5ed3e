/*
 * Fires the animator's fade trigger, waits half a second in a coroutine, then loads scene 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMenu : MonoBehaviour
{
    public Animator transition;
    public void back()
    {
        StartCoroutine(goBack());
    }
    IEnumerator goBack()
    {
        transition.SetTrigger("fade");
        yield return new WaitForSeconds(.5f);
        SceneManager.LoadScene(0);
    }
}
