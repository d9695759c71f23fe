using UnityEngine;
public class ProjectileInfo{
	public Vector3 EulerAngles;//Eulers of the object you tracking
	public float FlightTime;//Calculates FlightTime
	public float MaximumHeightReached;//Calculates Maximum Height of the object reached
}
public class Projectile {
	/// <summary>
	/// Getting Angles for Hitting something at specific location with a maximum launch speed of the object
	/// </summary>
	/// <param name="SourceLocation">Source location.</param>
	/// <param name="Destination">Destination.</param>
	/// <param name="maximumProjectileSpeed">Maximum projectile speed.</param>
	/// <param name="moreThan45">If set to <c>false</c> it will use less than 45 angle.</param>
	public static bool GetProjectileRotation(Vector3 SourceLocation, Vector3 Destination, float maximumProjectileSpeed,bool moreThan45,out Vector3 Eulers)
	{
		float distance = Vector3.Distance(SourceLocation,Destination);//TheDistance
		// From range R = v²·sin(2θ)/g. Asin gives NaN when the target is out of reach, which is
		// when distance·g exceeds v².
		float angle = 0.5f * Mathf.Asin(distance * -1 * Physics.gravity.y / (maximumProjectileSpeed * maximumProjectileSpeed));//calculating Angle
		
		float degrees = angle * Mathf.Rad2Deg;//Convert it to degrees
		//Checking if the Value is NaN
		if(float.IsInfinity(degrees) || float.IsNegativeInfinity(degrees) || float.IsNaN(degrees))
		{//Aww its not a number...stop
			Eulers = Vector3.zero;
			return false;
		}
		//Checking if you want Angle to be more than 45
		if(moreThan45)
		{
			//Check if the value is lower than 45
			if(degrees < 45)
			{
				// The two angles that reach the same range add up to 90 degrees, e.g. 30 and 60.
				degrees = 90 - degrees;//Reverse it
			}
		}
		// The elevation is negated because a negative X rotation pitches the object's forward axis
		// upward in Unity.
		Vector3 RotationX = new Vector3(-degrees,0,0);//Generating X Euler
		Vector3 SourceLocationComputed = SourceLocation;
		SourceLocationComputed.y = 0;//reset y
		Vector3 DestinationComputed = Destination;
		DestinationComputed.y = 0;//reset y
		// Atan folds opposite directions together, so the branch below picks the quadrant. Equal x
		// values divide by zero and give an angle of ±90 from Atan, which the >= test keeps in quadrant 1&4.
		float ydegree = (Mathf.Atan((DestinationComputed.z - SourceLocationComputed.z) / (DestinationComputed.x - SourceLocationComputed.x))) * Mathf.Rad2Deg;//calculating Y rotation
		if (DestinationComputed.x >= SourceLocationComputed.x){	ydegree = 90 - ydegree;}//Quadrant 1&4
		
		else{ydegree = 270-ydegree;}//Quadrant 2&3
		
		RotationX.y = ydegree;//Adding our Y euler
		
		Eulers = RotationX;//Our result
		return true;
	}
	/// <summary>
	/// Getting Angles for Hitting something at specific location with a maximum launch speed of the object with Time taken to hit target and Maximum Height reached by projectile
	/// </summary>
	/// <returns>Launching info.</returns>
	/// <param name="SourceLocation">Source location.</param>
	/// <param name="Destination">Destination.</param>
	/// <param name="maximumProjectileSpeed">Maximum projectile speed.</param>
	/// <param name="moreThan45">If set to <c>false</c> it will use less than 45 angle.</param>
	public static bool GetProjectileRotationWithInfo(Vector3 SourceLocation, Vector3 Destination, float maximumProjectileSpeed,bool moreThan45,out ProjectileInfo projectileInfo)
	{
		float distance = Vector3.Distance(SourceLocation,Destination);//TheDistance
		// Uses the straight-line 3D distance, so a height difference between source and target is
		// treated as extra range.
		float angle = 0.5f * Mathf.Asin(distance * -1 * Physics.gravity.y / (maximumProjectileSpeed * maximumProjectileSpeed));//calculating Angle
		
		float degrees = angle * Mathf.Rad2Deg;//Convert it to degrees
		projectileInfo = new ProjectileInfo();
		//Checking if the Value is NaN
		if(float.IsInfinity(degrees) || float.IsNegativeInfinity(degrees) || float.IsNaN(degrees))
		{//Aww its not a number...stop
			return false;
		}
		//Checking if you want Angle to be more than 45
		if(moreThan45)
		{
			//Check if the value is lower than 45
			if(degrees < 45)
			{
				degrees = 90 - degrees;//Reverse it
			}
		}
		Vector3 RotationX = new Vector3(-degrees,0,0);//Generating X Euler
		Vector3 SourceLocationComputed = SourceLocation;
		SourceLocationComputed.y = 0;//reset y
		Vector3 DestinationComputed = Destination;
		DestinationComputed.y = 0;//reset y
		float ydegree = (Mathf.Atan((DestinationComputed.z - SourceLocationComputed.z) / (DestinationComputed.x - SourceLocationComputed.x))) * Mathf.Rad2Deg;//calculating Y rotation
		if (DestinationComputed.x >= SourceLocationComputed.x){	ydegree = 90 - ydegree;}//Quadrant 1&4
		
		else{ydegree = 270-ydegree;}//Quadrant 2&3
		
		RotationX.y = ydegree;//Adding our Y euler
		projectileInfo.EulerAngles = RotationX;//Final Eulers
		// Time of flight is 2v·sinθ/g on level ground. For example, v=10, θ=30 and g=9.81 give
		// about 1.02 s.
		projectileInfo.FlightTime = (2 * maximumProjectileSpeed * Mathf.Sin (degrees * Mathf.Deg2Rad))/-Physics.gravity.y;
		// Peak height is (v·sinθ)²/(2g).
		projectileInfo.MaximumHeightReached = Mathf.Pow(maximumProjectileSpeed * Mathf.Sin (degrees * Mathf.Deg2Rad),2)/(-2 * Physics.gravity.y);
		Debug.Log(projectileInfo.FlightTime + "s");
		return true;
	}
}
