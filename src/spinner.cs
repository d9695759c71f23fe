/*
 * Spins the object one degree about y each frame; the arrow keys move myHero to local x 16 or 25.
 */
using UnityEngine;
public class spinner : MonoBehaviour {
	
	public GameObject myHero;
	
	void Start () 
	{
	
	}
	
	void Update () {
		
		transform.Rotate(new Vector3(0,1,0));
		
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			myHero.transform.localPosition=new Vector3(16,0,0);
		}
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			myHero.transform.localPosition=new Vector3(25,0,0);
		}
		
	}
	
	
}
