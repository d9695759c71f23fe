/*
 * Moves an object through its waypoints in order at a fixed speed, advancing to the next one once
 * it is within waypointRadius. After the last waypoint it wraps to the first if loop is set;
 * otherwise it disables itself. In the editor, OnDrawGizmos draws each waypoint as a sphere and
 * joins them with lines.
 */
using UnityEngine;
using System.Collections;


public class MovingObstacle : MonoBehaviour {
	public  Transform[] waypoints;
	public float waypointRadius = 1;
	public float speed = 2;
	public bool  loop;
	private Vector3 currentHeading;
	private Vector3 targetHeading;
	int targetwaypoint;
	private Transform _transform;
	bool isstart=false;
	
	void Start()
	{
		StartCoroutine(wait());
		_transform = transform;
		targetwaypoint = 0;
		isstart = false;
	}
	
	void Update()
	{
		// Until the 0.1 s wait coroutine sets isstart, the object still moves toward waypoint 0
		// but never advances.
		if(isstart && Vector3.Distance(_transform.position, waypoints[targetwaypoint].position) <= waypointRadius)
		{
			targetwaypoint++;
			if(targetwaypoint >= waypoints.Length)
			{
				targetwaypoint=0;
				if(!loop)
				{
					enabled = false;
					return;
				}
			}
		}
		_transform.position =Vector3.MoveTowards(_transform.position,waypoints[targetwaypoint].position,Time.deltaTime*speed);
	}
	
	public void OnDrawGizmos()
	{
		if(waypoints==null)
			return;
		
		for(int i=0;i<waypoints.Length; i++)
		{
			Gizmos.color = new Color(0.9f, 0, 0, 0.3f);
			Gizmos.DrawSphere(waypoints[i].position,waypointRadius);
			Gizmos.color=Color.red;
			Vector3 p1 = waypoints[i].position;
			if(i>0)
			{
				Vector3 p2=waypoints[i-1].position;
				Gizmos.DrawLine(p2,p1);
			}
		}
	}
	
	IEnumerator wait()
	{
		yield return new WaitForSeconds(0.1f);
		isstart = true;
	}
}
