using UnityEngine;

/// <summary>
/// This script calculate Planetary Gravity or anti gravity in given range, Mass/Size of this object and G(gravitational constant)
/// </summary>
[AddComponentMenu("BRIRITOR proz/Physics Forces/Planetary Gravity")]
public class PlanetaryGravity : MonoBehaviour {
    public float RangeOfGravity = 10f;		//Gravity will be applied to any object with in this range
    public float Mass = 1;
    public float G = 1;				    //Gravitational constant
	public LayerMask layerMask;
	public enum GravityType{Gravity,AntiGravity}
	public GravityType gravityType;
	private Transform myTransform;
    void Start () {
		myTransform = transform;
        if(rigidbody)
            rigidbody.mass = Mass;
    }

    void FixedUpdate () {
        // Only colliders on layerMask within RangeOfGravity are pulled; those without a rigidbody
        // and the planet's own body are skipped.
        Collider[] colliders = Physics.OverlapSphere(myTransform.position,RangeOfGravity,layerMask);

        foreach(Collider col in colliders)
        {
            if(col.rigidbody && col.rigidbody != this.rigidbody)
            {
                Rigidbody body = col.rigidbody;
                Transform bodyTransform = col.transform;
                float sqrDistance = (myTransform.position - bodyTransform.position).sqrMagnitude;
                Vector3 direction = myTransform.position - bodyTransform.position;
                // direction is not normalised, so the force falls off as 1/d, not 1/d². For example,
                // G=1, both masses 1 and d=2 give magnitude 0.5.
                Vector3 GravityForce = (G * body.mass * Mass * direction)/sqrDistance;
				if(gravityType == GravityType.AntiGravity)
					GravityForce = -GravityForce;

                body.AddForce(GravityForce);
            }
        }
    }
}
