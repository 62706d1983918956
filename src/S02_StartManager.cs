/*
 * Each public method loads one named scene, except load_hyberlink, which opens an external web
 * page in the system browser.
 */
using UnityEngine;

public class S02_StartManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	public void Load_Scene()
	{
		Application.LoadLevel ("Scene03Scan");
	}
	public void load_help()
	{
		Application.LoadLevel ("Scene04Help");
	}
	public void load_back()
	{
		// Returns to the menu scene, the same one the splash scene loads after its delay.
		Application.LoadLevel ("Scene02Menu");
	}
	public void load_collection()
	{
		Application.LoadLevel ("Scene05Collection");
	}
	public void load_info()
	{
		Application.LoadLevel ("Scene06Info");
	}

	//Monster Chaos cover hyperlink
	public void load_hyberlink()
	{
		Application.OpenURL("http://media.example/monsterchaos/mc_promote%20card.jpg");
	}

}
