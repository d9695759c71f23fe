/*
 * Asks AutoFade, from every Update, to load the named level with a cyan fade.
 */
using UnityEngine;

public class screenTransition : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update () 
	{
	
		AutoFade.LoadLevel ("SM3DLevel-1Change", 1, 1, Color.cyan);
	}
}
