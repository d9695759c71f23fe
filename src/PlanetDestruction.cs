using UnityEngine;

[AddComponentMenu("BRIRITOR proz/Add Planet Destruction due to blackhole")]
public class PlanetDestruction : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnCollisionEnter(Collision c)
	{
        // Matched by the exact object name "Blackhole", not by its tag.
        if(c.gameObject.name == "Blackhole")
            gameObject.SetActive(false);
	}
}
