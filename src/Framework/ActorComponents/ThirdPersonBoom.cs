/*
 * Camera boom that follows a target, yaws with the mouse and keeps its up direction matched to the
 * target's. The camera sits on a backward line tilted about the boom's right axis and looks at a
 * point ahead; with tilt 45 and distance 14 it is about 9.9 units back and 9.9 up. A raycast from
 * the target pulls the camera closer when something blocks that line and eases it back out
 * otherwise. At start it requests exposure from the target and sends its own transform as the
 * forward reference.
 */
using Framework.Entities;
using Framework.Extensions;
using Framework.InteractionSystem;
using UnityEngine;

namespace Framework.ActorComponents
{
    public class ExposeForwardReference : CoreAction
    {
        private Transform forwardReference;

        public ExposeForwardReference(CoreBehaviour sender, Transform forwardReference) : base(sender)
        {
            this.forwardReference = forwardReference;
        }

        public Transform GetReference()
        {
            return forwardReference;
        }
    }

    [AddComponentMenu("Scripts/Framework/Actor Components/Cameras/Third Person Boom")]
    public class ThirdPersonBoom : CoreBehaviour
    {
        public Transform target;
        public Camera camera;

        public float rotateSpeed = 100f;
        public float defaultDistance = 14f;
        public float viewCorrectionSpeed = 5f;
        public float tilt = 45f;

        public float cameraFocusDistance = 10f;

        public bool keepInView = true;

        private float distance = 14f;

        protected override void InnerAwake()
        {
            Debug.LogWarning("Boom must be before entity component in script execution order. Replace this message with a checking system.");

            if (target == null)
            {
                // Falls back to scene objects named "Player" and "Camera" when the fields are left
                // empty.
                target = GameObject.Find("Player").transform;
            }

            if (camera == null)
            {
                camera = GameObject.Find("Camera").GetComponent<Camera>();
            }
        }

        protected override void InnerStart()
        {
            if (target != null)
            {
                target.gameObject.RequestExpose(this);
                Interact(new ExposeForwardReference(this, transform));
            }
        }

        protected override void InnerUpdate()
        {
            float xAxisValue = Input.GetAxis("Mouse X");

            // Translation to target
            transform.position = target.position;
            // Rotates the boom by the smallest turn that takes its up to the target's up, keeping
            // its heading otherwise.
            transform.rotation = Quaternion.FromToRotation(transform.up, target.up) * transform.rotation;

            // Rotation
            transform.Rotate(0, xAxisValue * rotateSpeed * Time.deltaTime, 0, Space.Self);

            // Follow
            camera.transform.position = transform.position - Quaternion.AngleAxis(tilt, transform.right) * transform.forward * distance;
            camera.transform.up = transform.up;
            camera.transform.rotation = Quaternion.FromToRotation(camera.transform.up, target.up) * camera.transform.rotation;
            
            // Look At
            camera.transform.LookAt(transform.position + transform.forward * cameraFocusDistance, transform.up);

            RaycastHit hit;
            // The ray starts half a unit above the target and reaches up to defaultDistance toward
            // the camera; a hit becomes the distance to ease toward.
            if (keepInView && Physics.Raycast(target.position + target.up * 0.5f, camera.transform.position - target.position, out hit, defaultDistance))
            {
                // Closes Time.deltaTime * viewCorrectionSpeed of the gap each frame, e.g. 0.02 s
                // at speed 5 closes a tenth.
                distance = Mathf.Lerp(distance, hit.distance, Time.deltaTime * viewCorrectionSpeed);
            }
            else if (distance != defaultDistance)
            {
                distance = Mathf.Lerp(distance, defaultDistance, Time.deltaTime * viewCorrectionSpeed);
            }
        }

        protected void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
