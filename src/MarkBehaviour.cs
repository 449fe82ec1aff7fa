using UnityEngine;

public class MarkBehaviour : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns 5 degrees per frame, so the spin speed depends on the frame rate.
		transform.Rotate(new Vector3(0, 5, 0));
	}
}
