/*
 * Each time the object is enabled, it hides itself again one second later.
 */
using UnityEngine;
using System.Collections;

public class AnimationClose : MonoBehaviour {    


	void OnEnable () {
        StartCoroutine(YieldClose());
	}

    IEnumerator YieldClose()
    {
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
    }
	
}
