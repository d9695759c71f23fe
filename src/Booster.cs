/*
 * While this trigger overlaps any collider not tagged Ground, it moves 20 units along z on each
 * physics step. An Obstacle contact also zeroes the player's velocity and, failing the Ground test
 * too, moves 40 units in one call.
 */
using UnityEngine;
using System.Collections;

public class Booster : MonoBehaviour {

	public static bool checkRayCast;

	Ray ray;
	RaycastHit hit;

	void Start () {
	
	}
	
	void OnTriggerStay(Collider cols){

		if (cols.tag == "Obstacle") {

			transform.position=transform.position+new Vector3(0,0,20f);
			PlyerMStright.playerStraight.PlayerVelocity=0;

		}

		if (cols.tag != "Ground") {		
			
			transform.position=transform.position+new Vector3(0,0,20f);
			
		}
	}




IEnumerator stopRayCast(){
		yield return new WaitForSeconds(1);
		checkRayCast=false;
	}


}
