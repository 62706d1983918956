/*
 * Handles the two Vuforia virtual buttons under this object. A menu press slides the sharing
 * button in or out and, through Enable_Event, arms or disarms sharing; a sharing press while armed
 * turns the Card child green and opens a web page, and a release turns it red.
 */
using UnityEngine;
using System.Collections;
using Vuforia;

public class VirtualButton_Event_Handler : MonoBehaviour, IVirtualButtonEventHandler {
	private GameObject _model_display;
	/// <summary>
	/// True only while sharing is armed; only Enable_Event changes it.
	/// </summary>
	private bool but_isEnable;
	public GameObject but_Menu;
	public GameObject but_Sharing;
	
	void Start () {
		Register_vButton ();
		_model_display = transform.Find ("Card").gameObject;
		but_isEnable = false;
		}
		
		void Register_vButton(){
		VirtualButtonBehaviour[] vbs;
		// Every VirtualButtonBehaviour among the children reports its presses and releases to this
		// handler.
		vbs = GetComponentsInChildren<VirtualButtonBehaviour> ();
				for (int i = 0; i < vbs.Length; ++i) {
						vbs [i].RegisterEventHandler (this);
				}
		}
		
		void Update () {
		
		}
		public void OnButtonPressed (VirtualButtonAbstractBehaviour vb)
		{
				switch (vb.VirtualButtonName) 
				{
				case "Sharing_Button":
						if (but_isEnable){

								_model_display.GetComponent<Renderer> ().material.color = Color.green;
								Application.OpenURL("http://www.publisher.example/v2/index.php");
						}

						break;
						
				case "Menu_Button":
								but_Sharing.GetComponent<TweenPosition> ().Toggle();
						StartCoroutine (Enable_Event ());
						break;
						
				default:
						// Any button name besides the two handled ones throws.
						throw new UnityException ("Button not supported: " + vb.VirtualButtonName);
				}
		}
		
		public void OnButtonReleased (VirtualButtonAbstractBehaviour vb)
		{
				switch (vb.VirtualButtonName) 
				{
				case "Sharing_Button":
						_model_display.GetComponent<Renderer> ().material.color = Color.red;
						break;
						
				case "Menu_Button":

						break;
						
				default:
						throw new UnityException ("Button not supported: " + vb.VirtualButtonName);
				}
		}
		IEnumerator Enable_Event() {

				// Arming turns the menu button's behaviour off for 1 s and only then sets the
				// flag; disarming waits 0.1 s.
				if (!but_isEnable) {
						but_Menu.GetComponent<VirtualButtonBehaviour> ().enabled = false;
						yield return new WaitForSeconds (1f);
						but_isEnable = true;
						but_Menu.GetComponent<VirtualButtonBehaviour> ().enabled = true;
		} else {
			yield return new WaitForSeconds(0.1f);

			but_isEnable = false;
		}


		}
}
