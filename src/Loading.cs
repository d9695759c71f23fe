using UnityEngine;

/// <summary>
/// Loading scene: waits until the target level is streamed, then holds for about 150 more frames
/// before loading it.
/// </summary>
public class Loading : MonoBehaviour {

	public static string levelName = "";

	GUITexture loadTexture;
	public GameObject loadImg;

	int streamedFrames = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.GetStreamProgressForLevel (levelName) == 1) {
			if(loadImg){
			// The counter only runs while loadImg is assigned, so without it the target level is
			// never loaded.
			streamedFrames ++;
			}
			if(streamedFrames>150){
				Application.LoadLevel(levelName);
			}
		}
	}
}
