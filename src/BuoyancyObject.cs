using UnityEngine;
using System;

/// <summary>
/// apply this script on object that you want to float on fluid that has BuoyancyFluid scritp and must have tag of "Fluid"
/// Mesh must have Rigidbody, Collider (trigger or non trigger), also have a tag "Buoyant"
/// </summary>
[AddComponentMenu("BRIRITOR proz/Physics Forces/Buoyancy Object")]
public class BuoyancyObject : MonoBehaviour {
	private float mass;
	private float OriginalDrag;
	private Transform myTransform;
	
	[HideInInspector]public bool isFluid;
	private BuoyancyFluid bFluid;	//from script BuoyancyFluid
	
	private Vector3 LevelOfWater;
	
	/// <summary>
	/// Computed once in Start from the mesh and the scale at that moment; later scale changes are
	/// not picked up.
	/// </summary>
	[HideInInspector]public float _VolumeOfObject;	//never access directly - use volumeOfObject
	private float LocalScaleMultiplier;
	
	private Vector3 previousVelocity;	//previous velocity of the object
	public bool DeactiveUponInvisibiltiy = true;
	private float DensityOfFluid = 1f;
	void Start () {
		Volume();
		//get Mass
		mass = rigidbody.mass;
		
		//remember oroginalDrag
		OriginalDrag = rigidbody.drag;
		
		//Allways move the object up relative to the object
		rigidbody.velocity = Vector3.up;
		
		myTransform = transform;
		
		//In start re initilize last velocity at 0 because all buoyant objects does not spawn at exact level of Y = 0
		//eg.. two spheres spawned at differnt location with different Y pos
		if(DeactiveUponInvisibiltiy)
		SetPhysics(false);
	}
	
	void FixedUpdate () {
		if(isFluid)
		{
			// The water level is the point on the fluid bounds closest to the object when it
			// entered, so only one point is used for the whole fluid.
			if(myTransform.position.y < LevelOfWater.y)
			Uplift();
		}
	}
	
	void OnTriggerEnter (Collider col) {
		try
		{
			// Any error while reading the fluid leaves the object out of fluid, e.g. a "Fluid" tag
			// on an object that has no BuoyancyFluid.
			if(col.tag != "Fluid")
				return;
			
			bFluid = (BuoyancyFluid)col.GetComponent(typeof(BuoyancyFluid));
			
			DensityOfFluid = bFluid.DensityOfFluid;//get fluid density
			isFluid = true;
			
			// A drag of zero would stay zero however much it is multiplied, so 0.1 is used as the
			// base.
			if(rigidbody.drag == 0)
				rigidbody.drag  = 0.1f;//set this if your set drag to "0"
			
			rigidbody.drag  *= bFluid.DragMultiplier;
			rigidbody.angularDrag  *= bFluid.AngularDragMultiplier;
			
			LevelOfWater = col.ClosestPointOnBounds(myTransform.position);
		}
		catch
		{
			isFluid = false;
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if(col.tag != "Fluid")
			return;
		
		isFluid = false;
		rigidbody.drag  = OriginalDrag;
		// Angular drag is reset to 0.05 and not to the value it had before entering the fluid.
		rigidbody.angularDrag  = 0.05f;
	}
	
	void Uplift()
	{
		// Equals -2g·m·ρV/(m+ρV). With m=1, ρ=1 and V=1 this is g, one gravity's worth of lift for
		// a mass of 1.
		Vector3 BuoyantForce = -2 * Physics.gravity * mass * DensityOfFluid * VolumeOfObject / (mass + DensityOfFluid * VolumeOfObject);
		rigidbody.AddForceAtPosition(BuoyantForce, myTransform.position);	//apply upward force to the object
	}
	
	#region Volume of Mesh Section - NEVER TOUCH IT :D
	
	/// <summary>
	/// Gets the volume of object returns float NEVER TOUCH VOLUMEOFOBJECT FROM INSPECTOR
	/// </summary>
	/// <value>The volume of object.</value>
	public float VolumeOfObject
	{
		get{return _VolumeOfObject;}
	}
	
	/// <summary>
	/// Volume of this object (Mesh has to be Convex mesh)
	/// </summary>
	private void Volume()
	{
		Mesh mesh = GetComponent<MeshFilter>().sharedMesh;
		_VolumeOfObject = VolumeOfMesh(mesh);
	}
	
	public float SignedVolumeOfTriangle(Vector3 p1, Vector3 p2, Vector3 p3)
	{
		// The scale product multiplies each term, so a non-uniform scale still scales volume
		// correctly.
		float v321 = p3.x * p2.y * p1.z * LocalScaleMultiplier;
		float v231 = p2.x * p3.y * p1.z * LocalScaleMultiplier;
		float v312 = p3.x * p1.y * p2.z * LocalScaleMultiplier;
		float v132 = p1.x * p3.y * p2.z * LocalScaleMultiplier;
		float v213 = p2.x * p1.y * p3.z * LocalScaleMultiplier;
		float v123 = p1.x * p2.y * p3.z * LocalScaleMultiplier;
		return (1.0f / 6.0f) * (-v321 + v231 + v312 - v132 - v213 + v123);
	}
	
	/// <summary>
	/// Calculate Volume of Mesh - Only Convex Mesh (IDK how to do concave mesh!!!)
	/// </summary>
	/// <returns>The of mesh.</returns>
	/// <param name="mesh">Mesh.</param>
	public float VolumeOfMesh(Mesh mesh)
	{
		float vol = 0;
		LocalScaleMultiplier = transform.localScale.x * transform.localScale.y * transform.localScale.z;
		
		Vector3[] vertices = mesh.vertices;
		int[] triangles = mesh.triangles;
		
		// Adds signed tetrahedra from the origin to each triangle. This is only exact for a closed
		// mesh; Abs takes away the sign that comes from the winding order.
		for( int i = 0; i < mesh.triangles.Length; i += 3 )
		{
			Vector3 p1 = vertices[ triangles[ i + 0 ] ];
			Vector3 p2 = vertices[ triangles[ i + 1 ] ];
			Vector3 p3 = vertices[ triangles[ i + 2 ] ];
			vol += SignedVolumeOfTriangle(p1, p2, p3);
		}
		
		return Mathf.Abs(vol);
	}
	
	#endregion
	
	void OnBecameVisible () {
		if(DeactiveUponInvisibiltiy)
		SetPhysics(true);
	}
	void OnBecameInvisible () {
		if(DeactiveUponInvisibiltiy)
		SetPhysics(false);
	}
	
	/// <summary>
	/// A hidden object goes kinematic with no collider, and keeps its velocity so it can carry on
	/// when it shows again.
	/// </summary>
	private void SetPhysics(bool setActive){
		
		collider.enabled = setActive;
		rigidbody.isKinematic = !setActive;
		
		//if not active remember last velocity
		if(!setActive)
        {
        	previousVelocity = rigidbody.velocity;
        }
		//if active update the last velocity of the object (accessable with "velocity" property)
		else
		{
			rigidbody.velocity = previousVelocity;
		}
	}
}
