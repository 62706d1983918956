/*
 * Resizes the scroll view panel at Start on wide screens.
 */
using UnityEngine;

public class S04_ScreenRatio : MonoBehaviour {
	
	public Camera GUI_camera;
	private GameObject ScrollView_Panel;

	// Use this for initialization
	void Start () {
		
		ScrollView_Panel = GameObject.Find("ScrollView_Panel");
		Debug.Log(ScrollView_Panel.GetComponent<UIPanel>().width);

		// A 16:9 screen gives about 1.78 and is resized; 16:10 gives 1.6 and is not.
		if(GUI_camera.aspect >= 1.7f)
		{
			ScrollView_Panel.GetComponent<UIPanel>().SetRect(-28.4f, 3, 1100, 600);
			
		}
	
	}
	

}
