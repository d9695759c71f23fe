using UnityEngine;

public class DestroyProjectile : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter()
	{
		// A zero-delay Invoke puts the freeze off until after the current collision callback.
		Invoke ("DeactivatePhysics", 0);
	}
	void DeactivatePhysics()
	{
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		rigidbody.isKinematic = true;
		collider.enabled = false;
		// The projectile stays frozen in place for 5 seconds before it is destroyed.
		Destroy (this.gameObject, 5);
	}
}
