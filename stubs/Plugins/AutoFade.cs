// Stand-in for the AutoFade screen-fade helper: the level loads after the fade out; a call made while a fade is
// under way is ignored. Nothing is drawn.
using System.Collections;
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	static AutoFade running;

	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		if (running) return;
		GameObject g = new GameObject("AutoFade");
		DontDestroyOnLoad(g);
		running = g.AddComponent<AutoFade>();
		running.StartCoroutine(running.Fade(levelName, fadeOutTime, fadeInTime));
	}

	IEnumerator Fade(string levelName, float fadeOutTime, float fadeInTime)
	{
		yield return new WaitForSeconds(fadeOutTime);
		Application.LoadLevel(levelName);
		yield return new WaitForSeconds(fadeInTime);
		Destroy(gameObject);
		running = null;
	}
}
