/*
 * Opens the more-games view through gameConfigs when this object's collider is clicked.
 */
using UnityEngine;

public class moregamesBtn : MonoBehaviour {

		GameObject count;
		GUIText countext;
		GUITexture notification;

		void Start () {
		}
	
		void OnMouseDown ()
		{
		gameConfigs.moreGames();
		}

}
