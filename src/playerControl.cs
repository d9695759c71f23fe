/*
 * Moves a rope-hung rigidbody sideways by accelerometer tilt or by buttons and arrow keys; the
 * down arrow destroys the hinge joint, releasing the body. OnGUI shows the tilt reading and
 * toggles between tilt and button modes.
 */
using UnityEngine;
 

public class playerControl : MonoBehaviour
{
		float turning;
		private bool isTiltMode = true;
		private float force = 60f;
		private float speed = 5f;
		private float clampBorderOffset= 1f;

		void Start ()
		{
		}

		void FixedUpdate ()
		{
				turning = Input.acceleration.x;
				if (isTiltMode) {
						// Tilt force is acceleration x times 120, so a 0.5 tilt pushes with 60,
						// the same as one arrow-key push.
						rigidbody.AddForce (new Vector3(turning * force * 2,0,0));
				}
				// Arrow keys apply force in either mode.
				if(Input.GetKey(KeyCode.RightArrow))
				{
					MoveRope("Right");
				}
				if(Input.GetKey(KeyCode.LeftArrow))
				{
					MoveRope("Left");
				}
				if(Input.GetKey(KeyCode.DownArrow))
				{
					Destroy(gameObject.hingeJoint);
				}
		}
		void MoveRope(string direction)
		{
			if(direction=="Left")
				rigidbody.AddForce (new Vector3 (-force, 0, 0));
			if (direction == "Right")
				rigidbody.AddForce (new Vector3 (force, 0, 0));
		}
		void OnTriggerEnter (Collider colid)
		{
				if (colid.tag == string.Empty) {
				}
		}
		void OnGUI ()//simple GUI buttons having player moving left or right
		{
				GUI.Label (new Rect (0, 0, 100, 100), "AccX: " + Input.acceleration.x.ToString ());
		if (isTiltMode) {
			if (GUI.Button (new Rect (0, 0, 100, 50), "ButtonsMode"))
										isTiltMode = false;

		} else {
			if (GUI.Button (new Rect (100, 0, 100, 50), "TiltMode"))
				isTiltMode = true;
			 
			// RepeatButton returns true while held, so force is added once per GUI event rather
			// than once per physics step.
			if (GUI.RepeatButton (new Rect (Screen.width - 100, Screen.height - 100, 100, 50), "Right")) 
			{
						MoveRope("Right");
			}
			if(GUI.RepeatButton (new Rect (0, Screen.height - 100, 100, 50), "Left"))
			{
						MoveRope("Left");
			}

				}
		}
		/// <summary>
		/// Keeps the body clampBorderOffset (1 unit) inside the camera's left and right edges at
		/// its depth, zeroing only x velocity so the vertical swing continues.
		/// </summary>
		void ClampObjectIntoView(Rigidbody rig)
		{
			//Avoid the rope to be getting off of the screen. 
			Vector3 pos=rig.position;
			// camLeft holds the world x at viewport 0 and camRight the x at viewport 1. Depth is
			// the z distance from the camera.
			float camLeft = Camera.main.ViewportToWorldPoint(new Vector3(0,0,rig.position.z - Camera.main.transform.position.z)).x;
			float camRight = Camera.main.ViewportToWorldPoint (new Vector3 (1, 0, rig.position.z - Camera.main.transform.position.z)).x; 
			if(pos.x<camLeft+clampBorderOffset)
			{
				rig.velocity=new Vector3(0,rig.velocity.y,rig.velocity.z);
				rig.position=new Vector3(camLeft+clampBorderOffset,rig.position.y,rig.position.z);
			}
			else if(pos.x>camRight-clampBorderOffset)
			{
				rig.velocity=new Vector3(0,rig.velocity.y,rig.velocity.z);
				rig.position=new Vector3(camRight-clampBorderOffset,rig.position.y,rig.position.z);
			}
		}
}
