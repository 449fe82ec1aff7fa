/*
 * Pressing E pushes every Rigidbody whose collider lies within 5 units of this object away from it
 * with an explosion force of 1000, logging each hit.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.E))
        {
            Collider[] cols = Physics.OverlapSphere(transform.position, 5);

            foreach(Collider col in cols)
            {
                if (col.gameObject.GetComponent<Rigidbody>() != null)
                {
                    Debug.Log("HIT");
                    col.gameObject.GetComponent<Rigidbody>().AddExplosionForce(1000, transform.position, 5);
                }
            }
        }
	}
}
