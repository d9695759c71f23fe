/*
 * Recycles an obstacle ahead of the player. Once the player is more than 100 units past it on z,
 * the obstacle jumps to a random one of three lanes, far beyond that point. While it overlaps
 * another obstacle or wood, it nudges itself forward. The player reference is fetched one second
 * after start.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour {
	Transform player;
	float PlayerXpos;
	int RandomX;
	float RandomZ;
	int[] coinPos = new int[]{10,0,-10};
	
	void Start () {
		StartCoroutine(wait());
	}
	void Update () {
		if(player){
			PlayerXpos = player.transform.position.z - 100;
			// With the player at z 400 the cutoff is 300, so an obstacle at z 250 moves to x 10, 0
			// or -10 and a z from 800 to 1299.
			if(PlayerXpos > this.transform.position.z){
				RandomX = Random.Range(0,3);
				// With ints the range excludes its top, so the new z is between 500 and 999 past
				// the cutoff.
				RandomZ = Random.Range(500,1000);
				this.transform.position = new Vector3(coinPos[RandomX],this.transform.position.y,PlayerXpos + RandomZ);
			}
		}
	}
	void OnTriggerStay(Collider cols){
		if(cols.tag == "Obstacle"){
			transform.position = transform.position + new Vector3(0,0,30);
		}
		if(cols.tag == "Wood"){
			transform.position = transform.position + new Vector3(0,0,40);
		}
	}
	IEnumerator wait(){
		yield return new WaitForSeconds(1);
		player = LoopTrackCs.looptrackCs.Player;
	}
}
