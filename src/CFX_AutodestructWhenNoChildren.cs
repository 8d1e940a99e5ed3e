/*
 * Destroys its own GameObject on the first frame it has no child transforms.
 */
using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(transform.childCount==0){
			Destroy(gameObject);
		}
	}
}
