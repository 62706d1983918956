/*
 * Plays a flipbook by loading every Texture under the Resources folder folder_name and setting the
 * material's main texture to the frame that frameCounter points at.
 */
using UnityEngine;
using System.Collections;

public class TextureAnimated : MonoBehaviour
{

		private Object[] objects;
		private Texture[] textures;

		private Material goMaterial;
		private int frameCounter;

		public string folder_name;
		public float speed = 0.04f;

		void Awake ()
		{
				// Renderer.material gives this renderer its own material instance, so objects
				// sharing the original material are not changed.
				goMaterial = GetComponent<Renderer> ().material;
		}

		void Start ()
		{
				objects = Resources.LoadAll (folder_name, typeof(Texture));
				textures = new Texture[objects.Length];
			
				for (int i = 0; i < objects.Length; i++) {
						textures [i] = (Texture)objects [i];
				}
		}

		void Update ()
		{ 
				StartCoroutine ("PlayLoop", speed); 
				goMaterial.mainTexture = textures [frameCounter]; 
		}

		IEnumerator PlayLoop (float delay)
		{
				yield return new WaitForSeconds (delay); 
				// Wraps around: with 5 textures, frame 4 advances to 0.
				frameCounter = (frameCounter + 1) % textures.Length; 
				StopCoroutine ("PlayLoop"); 
		} 


		IEnumerator Play (float delay)
		{
				yield return new WaitForSeconds (delay); 
		
				if (frameCounter < textures.Length - 1) {
						frameCounter += 1; 
				} 
		
				StopCoroutine ("PlayLoop"); 
		}

}
