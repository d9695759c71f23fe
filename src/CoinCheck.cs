/*
 * While this trigger overlaps a Fluid collider, the parent is set to x=0, y=0 and 10 units further
 * along z. Once any physical collision sets colsWithGround, this stops.
 */
using UnityEngine;

public class CoinCheck : MonoBehaviour {
	
	bool colsWithGround;

	void Start () {
		
	}

	void OnTriggerStay(Collider col){

		if(!colsWithGround)
		{
			if(col.tag == "Fluid")
			{
				transform.parent.position=new Vector3(0,0,transform.parent.position.z+10);
				colsWithGround=false;
			}
		}
	
	}

	void OnCollisionEnter(Collision cols){

		colsWithGround = true;

	}
}
