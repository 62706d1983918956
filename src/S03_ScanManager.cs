/*
 * Drives the scan screen. Each frame fade_toggle reads num_captured, _captured and
 * current_captured, which this class never writes, and fades the focus marker, the collect or free
 * button and the smoke effect in or out. play_collect flies the captured target's first child
 * toward the touch point and tags the target Collected, Collect_Cards records the card in
 * PlayerPrefs, and Load_CollectionPage re-parents and hides that child.
 */
using UnityEngine;
using Vuforia;

public class S03_ScanManager : MonoBehaviour {

	/// <summary>
	/// Read by fade_toggle: a count above zero with _captured true shows the scan buttons, and zero
	/// with _captured false hides them.
	/// </summary>
	[HideInInspector]
	public int num_captured;
	[HideInInspector]
	public bool _captured;

	[HideInInspector]
	public GameObject current_captured;

	public GameObject main_cam;
	public GameObject focus_point;
	public GameObject button_free;
	public GameObject button_collect;
	public GameObject FX_smoke;

	/// <summary>
	/// fade_toggle swaps the collect button to icon_archieve once the target is tagged Collected,
	/// and play_collect treats that icon as the cue to open the collection scene.
	/// </summary>
	public Texture2D icon_collect;
	public Texture2D icon_archieve;
		
	private ParticleSystem FX_sys;

	private GameObject child_obj;
	private Vector3 initial_pos;

	private bool remain_show;
	private bool reset_once;

	private GameObject parent_;

	public static bool trackedSingleFrameMarker;


	// Use this for initialization
	void Start () {

		FX_sys = FX_smoke.GetComponent<ParticleSystem>();
		FX_sys.Play ();

		button_free.GetComponent<TweenColor>().enabled = false;
		button_collect.GetComponent<TweenColor>().enabled = false;

		remain_show = false;
		reset_once = false;

		trackedSingleFrameMarker = false;


	}
	
	// Update is called once per frame
	void Update () {
		fade_toggle ();
	}
	public void load_back()
	{
		Application.LoadLevel ("Scene02Menu");
	}
	public void load_manga()
	{
		Application.OpenURL("http://manga.example/monsterchaos.php");
	}

	public void play_collect()
	{
		Vector3 MousePosition = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 1.0f); //position

		// Does nothing while the target has no child or a rotation tween found under it is still
		// active.
		if(current_captured.transform.childCount != 0 && !current_captured.GetComponentInChildren<TweenRotation>().isActiveAndEnabled)
		{
			if(current_captured.transform.childCount != 0 && current_captured.tag != "Collected")
			{

				child_obj = current_captured.transform.GetChild (0).gameObject;

				current_captured.tag = "Collected";
				Debug.Log( current_captured.name + "'s childName: " + child_obj.name);

				//REGISTER ALBUM STATUS////////////
				for(int i=1; i<41; i++)
				{
					// Tags the paired target too: for i = 12, ImageTarget_012 and
					// ImageTarget_Card012 mark each other Collected, so scanning either counts for
					// both.
					if(current_captured.name == "ImageTarget_0" + i)
					{
						if(GameObject.Find("ImageTarget_Card0"+i) != null)
						{
						GameObject.Find("ImageTarget_Card0"+i).tag = "Collected";

						}
					}

					if(current_captured.name == "ImageTarget_Card0" + i)
					{
						GameObject.Find("ImageTarget_0"+i).tag = "Collected";
					}

				}
				for(int j=2; j<5; j++)
				{
					if(current_captured.name == "ImageTarget_E0" +  j)
					{
						if(GameObject.Find("ImageTarget_CardE0"+j) != null)
						{
							GameObject.Find("ImageTarget_CardE0"+j).tag = "Collected";

						}
					}

				}
				/////////////////////////////////////




				initial_pos = child_obj.transform.position;
				parent_ = current_captured;


				// Detached so the tweens move it in world space, free of the tracked target's
				// pose; Load_CollectionPage attaches it back.
				child_obj.transform.parent = null;

				TweenScale TW_SCALE = child_obj.GetComponent<TweenScale>();
				TweenPosition TW_Position = child_obj.GetComponent<TweenPosition>();
				TweenRotation TW_Rotation = child_obj.GetComponent<TweenRotation>();

				TW_Position.SetStartToCurrentValue();
				TW_Position.to = main_cam.GetComponent<Camera>().ScreenToWorldPoint(MousePosition);
				TW_Position.delay = 0.7f;

				TW_Position.ResetToBeginning();
				TW_Position.PlayForward();

				TW_SCALE.PlayForward();
				TW_Rotation.PlayReverse();

				ParticleSystem[] FX_children = child_obj.GetComponentsInChildren<ParticleSystem>();
				foreach( ParticleSystem psys in FX_children)
				{
					psys.Stop ();

				}



			}else if(button_collect.GetComponent<UITexture>().mainTexture == icon_archieve)
			{

				// A tap on an already collected target, with the archive icon showing, opens the
				// collection scene.
				Application.LoadLevel("Scene05Collection");
			}

		}


	}
	/// <summary>
	/// Runs every frame from Update; the show and hide branches each need num_captured and
	/// _captured to agree, so a count above zero with _captured false changes nothing.
	/// </summary>
	void fade_toggle()
	{
		if(current_captured != null)
			Debug.Log("_captured: " + current_captured.name);

		if(num_captured > 0 && _captured == true)
		{
			///////////////////change Collect to ALbum/////////
			if(current_captured.tag == "Collected")
			{
				Debug.Log("Parent Name: " + parent_.name);
				if(!remain_show)
				{
					button_collect.GetComponent<UIWidget>().width = 100;
					button_collect.GetComponent<UIWidget>().height = 100;
					button_collect.GetComponent<UITexture>().mainTexture = icon_archieve;
				}
				
			}else
			{
				 // Uncollected targets get the larger 140 by 140 collect icon; collected ones drop
				 // to 100 by 100 with the archive icon unless remain_show is set.
				 button_collect.GetComponent<UIWidget>().width = 140;
				 button_collect.GetComponent<UIWidget>().height = 140;
				button_collect.GetComponent<UITexture>().mainTexture = icon_collect;
			}

			// Gated on the focus marker's alpha being above 0; ImageTarget_00 shows the free
			// button, every other target the collect button.
			if(focus_point.GetComponent<TweenAlpha>().value > 0.0f)
			{
				focus_point.GetComponent<TweenAlpha>().PlayForward();
				if(current_captured.name == "ImageTarget_00")
				{
					button_free.GetComponent<TweenAlpha>().PlayForward();
					button_free.GetComponent<TweenColor>().PlayForward();
				}else
				{
					button_collect.GetComponent<TweenAlpha>().PlayForward();
					button_collect.GetComponent<TweenColor>().PlayForward();
				}
				FX_sys.GetComponent<Renderer>().enabled = true;

			}
			
		}


		// Hide branch: the free button hides for ImageTarget_00, the collect button otherwise
		// unless remain_show keeps it up; the smoke renderer is switched off either way.
		if(num_captured == 0 && _captured == false)
		{
			if(focus_point.GetComponent<TweenAlpha>().value < 0.1f)
			{
				focus_point.GetComponent<TweenAlpha>().PlayReverse();
			}

			if(current_captured != null && current_captured.name == "ImageTarget_00")
			{
				button_free.GetComponent<TweenAlpha>().PlayReverse();
				button_free.GetComponent<TweenColor>().enabled = false;
			}
			else if(remain_show == false)
			{
				button_collect.GetComponent<TweenAlpha>().PlayReverse();
				button_collect.GetComponent<TweenColor>().enabled = false;
			}
			FX_sys.GetComponent<Renderer>().enabled = false;
		}


	}

	public void Load_CollectionPage()
	{
		remain_show = false;
		button_collect.GetComponent<UITexture>().mainTexture = icon_archieve;

		button_collect.GetComponent<TweenScale>().ResetToBeginning();
		button_collect.GetComponent<TweenScale>().PlayForward();


		// Only a child still detached by play_collect is re-parented; it is hidden and its parent
		// reset to a fixed local position and zero rotation.
		if(child_obj != null && child_obj.transform.parent == null)
		{
			child_obj.transform.parent = parent_.transform;


			child_obj.GetComponent<Renderer>().enabled = false;
			parent_.transform.localPosition = new Vector3(0.270f, -0.390f, -0.08f);
			parent_.transform.eulerAngles = Vector3.zero;


		}

	}
	public void Collect_Cards()
	{
		remain_show = true;
		if(current_captured != null)
		{
			// Stores ownership under the same keys ProcessPurchase sets after a purchase: i = 7
			// writes V1_Collection07, i = 12 writes V1_Collection012.
			for(int i=1;i<41;i++)
			{
				if(current_captured.name == "ImageTarget_0" + i.ToString() || current_captured.name == "ImageTarget_Card0"+ i.ToString())
				{
					PlayerPrefs.SetInt ("V1_Collection0" + i.ToString (), 1);
					Debug.Log(current_captured.name + " IS CAPTURED");
				
				}
			}
			// Extra targets E02 to E04 use keys V1_CollectionE02 to V1_CollectionE04, which no
			// purchase product writes.
			for(int i=2;i<5;i++)
			{
				if(current_captured.name == "ImageTarget_E0" + i.ToString() || current_captured.name == "ImageTarget_CardE0"+ i.ToString())
				{
					PlayerPrefs.SetInt ("V1_CollectionE0" + i.ToString (), 1);
					Debug.Log(current_captured.name + " IS CAPTURED");
					
				}
			}
		}

	}


}
