/*
 * Drives the card screen's tab strip: clicking a tab swaps it with the active one, moves the
 * visible tabs onto fixed slots, sets the header label, and has S05_CardManager on the same object
 * rearrange the cards a frame later. At start it also sizes tables and colliders for the screen
 * aspect, copies the cards of every table after index 0 into table 0, and unlocks or dims the
 * event tab from a stored flag. tab_list, deactivate_tab and current_selected are updated together
 * on each swap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class S05_TabManager : MonoBehaviour {

	private GameObject UI_BlackLine, activate_tab, hide_tab, lbl_emailAll, Tab_Table, GUI_camera;
	/// <summary>
	/// Kept sorted by name after each swap; Start reads index 10 as the event tab, so at least 11
	/// entries are required.
	/// </summary>
	public List<GameObject> tab_list = new List<GameObject>();
	/// <summary>
	/// Entry i is the slot that tab_list[i] is moved to after a swap, so this list must not be
	/// longer than tab_list.
	/// </summary>
	public List<GameObject> target_list = new List<GameObject>();
	public List<GameObject> TableCard_list = new List<GameObject>();
	public List<GameObject> collider_list = new List<GameObject>();
	/// <summary>
	/// Holds the tab that is currently active and parked under hide_tab; on the next swap it
	/// returns to the strip and the clicked tab takes its place.
	/// </summary>
	public GameObject deactivate_tab;

	private GameObject eventTab_obj;
	
	private string current_selected;

	void Start ()
	{
		activate_tab = GameObject.Find("Active_Tab");
		hide_tab = GameObject.Find("Tab_Hide");
        Tab_Table = GameObject.Find("Tab_Table");

        eventTab_obj = tab_list[10];


		// The label is optional and lbl_emailAll stays null without it; UI_resize reads it, so
		// this lookup has to come before UI_resize.
		if (GameObject.Find ("Label_EmailAll") != null)
		{
			lbl_emailAll = GameObject.Find ("Label_EmailAll");
		}

		current_selected = "Tab 0";

		UI_resize (); 
		StartCoroutine (TabALL_Clone ());
		event_onOff();
        Update_Status();
	}

	//events
	public void event_onOff(){
		// GetInt returns 0 for a missing key, so the event tab stays dimmed at depth 6 with its
		// collider off unless the flag is exactly 1.
		if (PlayerPrefs.GetInt ("MCEvent_Halloween") != 1) {
			eventTab_obj.GetComponentInChildren<UISprite> ().spriteName = "volumn off_btn";
			eventTab_obj.GetComponentInChildren<UIWidget> ().depth = 6;
			eventTab_obj.GetComponent<BoxCollider> ().enabled = false;
		} else {
			eventTab_obj.GetComponentInChildren<UISprite> ().spriteName = "volumn on_btn";
			eventTab_obj.GetComponentInChildren<UIWidget> ().depth = 4;
			eventTab_obj.GetComponent<BoxCollider> ().enabled = true;
		}
	}

	/// <summary>
	/// Each call runs TabALL_Clone again and adds another full set of copies to table 0.
	/// </summary>
	public void startcor(){
		StartCoroutine (TabALL_Clone ());
	}

	void UI_resize(){
		GUI_camera = GameObject.Find ("Camera");
		UI_BlackLine = GameObject.Find ("Black_Line");

		// Picks the layout from the aspect: 16:9 is about 1.78 and takes this branch, 3:2 is 1.5
		// and takes the next, 4:3 is about 1.33 and takes the last.
		float aspect = GUI_camera.GetComponent<Camera> ().aspect;

		if (aspect >= 1.7){
				Debug.Log ("16:9");
				UI_BlackLine.transform.localScale = new Vector3 (1.4f, 1.36f, 1.36f);
				UI_BlackLine.transform.localPosition = new Vector3 (-59f, 167f, 0f);

				if (lbl_emailAll != null) {
					lbl_emailAll.transform.localPosition = new Vector3 (402.8f, -303f, 0f);
				}
            

				// Table i and collider i are set together, so collider_list needs at least as many
				// entries as TableCard_list.
				for (int i = 0; i < TableCard_list.Count; i++) {
						TableCard_list [i].GetComponent<UITable> ().padding = new Vector2 (27f, 15f);
						collider_list [i].GetComponent<UIWidget> ().height = 436;
						if (i != 0) {
								collider_list [i].GetComponent<UIWidget> ().width = 1090;
						} else {
								collider_list [i].GetComponent<UIWidget> ().width = 4900;
						}
				}


				// Replaces the width the loop gave collider 0: 2200 while the start flag is 0,
				// otherwise it stays 4900.
				if (PlayerPrefs.GetInt ("MCEvent_Start") == 0) {
						TableCard_list [0].GetComponent<UITable> ().columns = 22;
						collider_list [0].GetComponent<UIWidget> ().width = 2200;
				} else {
						TableCard_list [0].GetComponent<UITable> ().columns = 22;
						collider_list [0].GetComponent<UIWidget> ().width = 4900;
				}

		} else if (GUI_camera.GetComponent<Camera> ().aspect >= 1.5) {
				Debug.Log ("3:2");
				for (int i = 0; i < TableCard_list.Count; i++) {
						TableCard_list [i].GetComponent<UITable> ().padding = new Vector2 (15f, 15f);
				}

                // Only collider 3 is resized in this layout, so collider_list needs at least four
                // entries.
                collider_list [3].GetComponent<UIWidget> ().width = 890;

                if (PlayerPrefs.GetInt ("MCEvent_Start") == 0) {
						TableCard_list [0].GetComponent<UITable> ().columns = 22;
                        collider_list[0].GetComponent<UIWidget>().width = 4370;
				} else {
						TableCard_list [0].GetComponent<UITable> ().columns = 22;
                        collider_list[0].GetComponent<UIWidget>().width = 4370;
				}

		} else {
				Debug.Log ("4:3");
				for (int i = 0; i < TableCard_list.Count; i++) {
						TableCard_list [i].GetComponent<UITable> ().padding = new Vector2 (15f, 15f);
				}

				if (PlayerPrefs.GetInt ("MCEvent_Start") == 0) {
						TableCard_list [0].GetComponent<UITable> ().columns = 22;
                        collider_list[0].GetComponent<UIWidget>().width = 4370;
				} else {
						collider_list [0].GetComponent<UIWidget> ().width = 4370;
						TableCard_list [0].GetComponent<UITable> ().columns = 22;
				}
		}
	}

	public void selected(){
		GameObject selected_obj = UIEventTrigger.current.gameObject;
        string selected_lbl = selected_obj.GetComponentInChildren<UILabel>().text;

		current_selected = selected_obj.name;	

		for (int i = 0; i < tab_list.Count; i++) {
						if (tab_list [i] == selected_obj) {
								tab_list [i] = deactivate_tab;
						}
				}
		
			// Sorting uses string order, so "Tab 10" lands before "Tab 2", and each tab's slot
			// follows that order.
			tab_list = tab_list.OrderBy (tile=>tile.name).ToList (); //reorder list

		selected_obj.transform.parent = hide_tab.transform;
		selected_obj.transform.localPosition = Vector3.zero;
		
		//用舊换新
		for (int i = 1; i < 11; i++) {
			if (selected_lbl == "V"+i) {
                    Debug.Log("VOLUME " + i);
                    activate_tab.GetComponentInChildren<UILabel>().text = "VOLUME " + i;
			}
		}
		
		if (selected_lbl == "ALL"){
			activate_tab.GetComponentInChildren<UILabel>().text = "ALL";
		}

		if (selected_lbl == "E"){
			activate_tab.GetComponentInChildren<UILabel>().text = "EVENT";
		}

		for (int i = 0; i<target_list.Count; i++) {
			tab_list [i].transform.position = target_list [i].transform.position;
		}

		// The old active tab goes back into the visible table, and the clicked tab becomes
		// deactivate_tab, ready to be swapped back on the next click.
		deactivate_tab.transform.parent = Tab_Table.transform;
		deactivate_tab = selected_obj;
        Update_Status();
    }

	public void event_tab(){
		// Finds the event tab by name, then runs the same swap steps as selected, always setting
		// the header to "EVENT".
		GameObject event_obj = GameObject.Find ("Tab 53");

        // The previously active tab takes the event tab's slot.
        for (int i = 0; i < tab_list.Count; i++) {
			if (tab_list [i] == event_obj) {
				tab_list [i] = deactivate_tab;
			}
		}

        tab_list = tab_list.OrderBy (tile=>tile.name).ToList (); //reorder list

		event_obj.transform.parent = hide_tab.transform;
		event_obj.transform.localPosition = Vector3.zero;
		activate_tab.GetComponentInChildren<UILabel>().text = "EVENT";

		for (int i = 0; i<target_list.Count; i++) {
			tab_list [i].transform.position = target_list [i].transform.position;
		}
		
		deactivate_tab.transform.parent = Tab_Table.transform;
		deactivate_tab = event_obj;
		current_selected = event_obj.name;
		Update_Status();
	}

	public void Update_Status(){
		StartCoroutine (wait_reset (current_selected));
	}
	
	IEnumerator wait_reset (string current_name){
		// Waits one frame, so the card manager runs after this frame's reparenting and moves; "Tab
		// 0" and "Tab 53" also get the event rearrangement.
		yield return null;
		gameObject.GetComponent<S05_CardManager> ().Re_Arrange ();

        if (current_name == "Tab 53" || current_name == "Tab 0") 
        {
            gameObject.GetComponent<S05_CardManager>().Re_arrangeEvent ();
        }
	}

	IEnumerator TabALL_Clone(){
		yield return new WaitForSeconds (0f);
		for (int i = 1; i < TableCard_list.Count; i++) {
			// GetComponentsInChildren returns the table and its descendants at every depth, so
			// nested objects are also copied as separate clones; only the table's own transform is
			// skipped.
			Transform[] allDesendants = TableCard_list[i].GetComponentsInChildren<Transform> ();
			foreach (Transform child in allDesendants){
				if (child != TableCard_list[i].transform){
						GameObject clone_card = GameObject.Instantiate (child.gameObject) as GameObject;
						clone_card.name = child.name;
						clone_card.transform.parent = TableCard_list [0].transform;
						clone_card.transform.localScale = new Vector3 (1f, 1f, 1f);
                        clone_card.GetComponent<UIDragScrollView>().scrollView = TableCard_list[0].GetComponentInParent<UIScrollView>();


                        }
						// Table 0 is repositioned and moved back to its fixed local position after
						// each copy, not once per source table.
						TableCard_list [0].GetComponent<UITable> ().Reposition ();
						TableCard_list [0].transform.localPosition = new Vector3 (-121f, 191f, 0f);
					}
			}
	}
}
