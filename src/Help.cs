/*
 * Scales the help panel uniformly by the canvas width divided by 1024 when the scene starts. Back
 * returns to the Main_menu scene.
 */
using UnityEngine;

public class Help : MonoBehaviour {
	public RectTransform tr;
	public Canvas canvas;
	// Use this for initialization
	public void Start () {
		
		int width = (int)canvas.pixelRect.width;
		Debug.Log("Screen width-" + width);
		int height =(int)canvas.pixelRect.height;
		Debug.Log("Screen hight-" + height);
		// For example, a 2048-pixel-wide canvas gives a scale of 2. Height is logged but plays no
		// part in the scale.
		float scaleXY = width/1024f;
		Debug.Log("Scale-" + scaleXY);
		tr.localScale = new Vector3 (scaleXY, scaleXY, scaleXY);
	}
	
	public void Back(){
		UnityEngine.SceneManagement.SceneManager.LoadScene("Main_menu");
	}
}
