/*
 * Draws an immediate-mode panel that edits one PlanetaryGravity component's fields directly on
 * every GUI pass and reloads scenes on request; BlackHoleGravity must be assigned, since each pass
 * reads it.
 */
using UnityEngine;

public class GravityGUI : MonoBehaviour {
    public PlanetaryGravity BlackHoleGravity;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI()
    {
		if(GUI.Button(new Rect(10,10,100,20),"Reset"))
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
		// Clicking flips between the two enum values, and the label shows the current one.
		if(GUI.Button(new Rect(110,10,200,20), "Gravity Type :: " + BlackHoleGravity.gravityType.ToString()))
		{
			if(BlackHoleGravity.gravityType == PlanetaryGravity.GravityType.Gravity)
				BlackHoleGravity.gravityType = PlanetaryGravity.GravityType.AntiGravity;
			else
				BlackHoleGravity.gravityType = PlanetaryGravity.GravityType.Gravity;
		}
		GUI.Label(new Rect(10,40,100,20), "Mass : " + BlackHoleGravity.Mass + " KG");
		// The slider's return value is written straight back each pass, so dragging changes the
		// Mass that the gravity step reads.
		BlackHoleGravity.Mass = GUI.HorizontalSlider(new Rect(110,40,100,20), BlackHoleGravity.Mass, 0, 1000);
		GUI.Label(new Rect(10,70,120,20), "Range : " + BlackHoleGravity.RangeOfGravity + " m");
		BlackHoleGravity.RangeOfGravity = GUI.HorizontalSlider(new Rect(110,70,100,20), BlackHoleGravity.RangeOfGravity, 0, 1000);

		GUI.color = Color.red;
		GUI.Label(new Rect(10,Screen.height - 30,400,20), "Press ESC to load demo selection screen");
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
    }
}
