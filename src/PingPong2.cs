/*
 * Bobs the object up and down around yCenter; with hight 10, y sweeps from yCenter-5 to yCenter+5,
 * each sweep taking five seconds.
 */
using UnityEngine;

public class pingPong2 : MonoBehaviour {
		
		Transform attacher;
		public float yCenter;
		public int hight = 10;
		void Start () 
		{
				attacher = transform.Find ("SmashBoxAttacher");
		}
	
		void Update () 
		{
				transform.position=new Vector3(transform.position.x, yCenter + Mathf.PingPong(Time.time * 2, hight) - hight/2f, transform.position.z);
		}
}
