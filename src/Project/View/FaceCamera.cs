/*
 * Each frame, after other updates, turns this object to face the same way as the object named Main
 * Camera.
 */
using UnityEngine; 

namespace Project.View
{ // open namespace

public class FaceCamera : MonoBehaviour 
{
	private Transform camera;

    protected void Awake()
    {
        camera = GameObject.Find("Main Camera").transform;
    }

    protected void LateUpdate()
	{
		// Aims along the camera's forward rather than at the camera, so every such object stays
		// parallel to the view.
		transform.LookAt(transform.position + camera.forward);
	}

} // FaceCamera
} // Project.View
