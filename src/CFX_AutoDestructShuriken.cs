/*
 * Polls the ParticleSystem every half second and, once it and its child systems have finished,
 * either deactivates or destroys the GameObject, depending on OnlyDeactivate.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
// This is an improved autoremover script that checks if the particle system is alive instead of using a timer.
public class CFX_AutoDestructShuriken : MonoBehaviour {
	
	public bool OnlyDeactivate;
	
	void OnEnable() 
	{
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive ()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			if (!GetComponent<ParticleSystem>().IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					this.gameObject.SetActive(false);
				}
				else
					GameObject.Destroy(this.gameObject);
				// Ends the loop; deactivating stops the coroutine, so the next OnEnable starts a
				// fresh check.
				break;
			}
		}
	}
}
