/*
 * Slides targetObj horizontally by mouse or touch drag, keeping its x between -4.2 and 0.6.
 */
using UnityEngine;

public class objectsSlide : MonoBehaviour
{
		Vector2 pos1;
		Vector2 pos2;
		float diff;
		public GameObject targetObj;

		void Start ()
		{
		}
	
		void Update ()
		{
				if (transform.gameObject.activeInHierarchy) {
						if (Input.GetMouseButtonDown (0)) {
								pos1 = Input.mousePosition;
						}
						if (Input.GetMouseButton (0)) {
								pos2 = Input.mousePosition;
								// diff is the press x minus the current x, so dragging left gives
								// a positive diff and moves the target left. diff keeps its last
								// value after release, so movement continues at that rate until a
								// bound stops it.
								diff = pos1.x - pos2.x;
						}	
						if (targetObj.transform.position.x > -4.2f &&  targetObj.transform.position.x < 0.6f) {
								targetObj.transform.position = Vector3.Lerp (targetObj.transform.position, targetObj.transform.position + new Vector3 (-diff / 200f, 0, 0), 2.0f * Time.deltaTime);
						}
						// Out-of-range positions snap just inside the bounds, to -4.199 or 0.599,
						// so the strict range check above passes again on the next frame.
						if (targetObj.transform.position.x < -4.2f) {
								targetObj.transform.position = new Vector3 (-4.199f, targetObj.transform.position.y, targetObj.transform.position.z);
						} else if (targetObj.transform.position.x > 0.6f) {
								targetObj.transform.position = new Vector3 (0.599f, targetObj.transform.position.y, targetObj.transform.position.z);
						}
						if (Input.GetMouseButtonUp (0)) {
								pos2 = Input.mousePosition;
								diff = pos1.x - pos2.x;
						}
				}
		}
		
}
