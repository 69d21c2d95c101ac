/*
 * Captures the screen to PNG files on a repeating timer. Start launches a coroutine that, when
 * timeFactor exceeds 2, waits that many seconds, reads the rendered frame into a texture, writes
 * it to disk named after the current game time, and then restarts itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class AutoScreenshot : MonoBehaviour {
    public float timeFactor;

    void Start()
    {
        StartCoroutine("takeScreenshot");
    }

    void Update()
    {
    }

    IEnumerator takeScreenshot(){
		byte[] bytes;

		// With timeFactor at 2 or less the coroutine ends at once and no screenshot is taken.
		if (timeFactor > 2.0f){
			yield return new WaitForSeconds(timeFactor);
			// ReadPixels needs the frame to be fully rendered, hence the end-of-frame wait.
			yield return new WaitForEndOfFrame();
			//Cria uma textura sem efeito de escala
			Texture2D texture= new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			texture.Apply();

			yield return 0;
			
			bytes = texture.EncodeToPNG();
			Debug.Log("Took Screenshot at /Users/player/Desktop/ShotsNew/sc"+Time.time+".png");
			File.WriteAllBytes("/Users/player/Desktop/ShotsNew/sc"+Time.time+".png",bytes);

			DestroyObject(texture);
			StartCoroutine("takeScreenshot");
		}
	}
}
