using UnityEngine;
/// <summary>
/// add this script to a Larger Collider that is Trigger with tag "Fluid" This object will be your fluid
/// Warning:: Buyouncy does not work good with moving fluids, for moving fluids you would need to do manual calculation, since this would require a very different approach this tutorial does not cover it.
/// </summary>
[AddComponentMenu("BRIRITOR proz/Physics Forces/Buoyancy Fluid Properties")]
public class BuoyancyFluid : MonoBehaviour {
	public float DensityOfFluid = 1.0f;		//object of this density will not sink.
	public float DragMultiplier = 2.0f;
	public float AngularDragMultiplier = 2.0f;
	
	void Start () {
		// Forced into a trigger so buoyant objects enter it and get OnTriggerEnter, rather than
		// bouncing off it.
		collider.isTrigger = true;
	}
}
