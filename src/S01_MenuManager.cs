/*
 * Waits three seconds after the scene starts, then loads the menu scene by name.
 */
using UnityEngine;
using System.Collections;

public class S01_MenuManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (LoadScene ());
	}
	
	IEnumerator LoadScene()
	{
		yield return new WaitForSeconds (3);
		Application.LoadLevel ("Scene02Menu");
	}
}
