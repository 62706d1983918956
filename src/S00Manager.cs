/*
 * Loads the start scene by name when load_start is called.
 */
using UnityEngine;

public class S00Manager : MonoBehaviour {

		public void load_start()
		{
			Application.LoadLevel ("Scene01Start");
		}
}
