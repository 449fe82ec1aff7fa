using UnityEngine;

public class WatcherSpawner : MonoBehaviour 
{

	void OnEnable()
	{
		// Spawns one Watcher every time this object is enabled, not only the first time.
		Instantiate(Resources.Load("Watcher"), transform.position, new Quaternion());
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


}
