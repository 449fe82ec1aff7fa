/*
 * Launches itself toward targetPosition with one impulse on start and spins each frame. On its
 * first collision it hurts what it hit by 50, spawns a DestroyField resource and destroys itself.
 */
using Framework.Entities;
using Framework.Extensions;
using UnityEngine;

public class MissileBehaviour : CoreBehaviour
{
	public Vector3 targetPosition;

	public float force = 1;

    private Rigidbody rigidbody;

    protected override void InnerAwake()
    {
        rigidbody = GetComponent<Rigidbody>();
    }

    protected override void InnerStart()
    {
        // The direction is normalized, so force alone sets the impulse size, whatever the
        // distance.
        rigidbody.AddForce((targetPosition - transform.position).normalized * force, ForceMode.Impulse);
    }

	protected override void InnerUpdate()
	{
		transform.Rotate(new Vector3(5, 5, 5));
    }

    private void OnCollisionEnter(Collision collision)
    {
        collision.collider.gameObject.Interact(new Health.HurtAction(50));
        // Spawned half a unit above the missile's position at impact.
        Instantiate(Resources.Load("DestroyField"), transform.position + Vector3.up * 0.5f, new Quaternion());
        Destroy(gameObject);
    }
}
