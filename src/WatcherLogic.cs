/*
 * Runs a watcher's senses and combat. With no target it wanders and picks a visible opponent
 * within sightRange. With a target it stops wandering, and while it can see the target it marks it
 * once, turns toward it, attacks each time the attack timer completes and keeps 4.5 to 5 units
 * away. Losing sight removes the mark and halts movement, and after the attention timer runs out
 * the target is dropped. CanSee is the visibility test used for both picking and keeping a target.
 */
using UnityEngine;
using Framework.Entities;
using Framework.Utility;
using Framework.InteractionSystem;
using Framework.Extensions;
using Framework.Debugging;

public class WatcherLogic : CoreBehaviour
{
	public float sightRange = 10;
	public float fieldOfView = 100;

	public Light eyeLight;

	private UnityTimer attentionTimer = new UnityTimer(2, false);
	private UnityTimer attackTimer = new UnityTimer(1, false);

	public GameObject target;

	public AudioClip foundClip;

	private ActorClassifier actorClassifier;

	/// <summary>
	/// The two flags alternate, so each AddMarkAction sent to the target is matched by one
	/// RemoveMarkAction when sight is lost.
	/// </summary>
	private bool addMark = true;
	private bool removeMark;

	protected override void InnerAwake()
	{
		actorClassifier = GetComponent<ActorClassifier>();
	}

	protected override void InnerUpdate()
	{
		if (target != null)
		{
			Interact(new WanderingBehaviour.StopAutoMoveAction());

			if (CanSee(target))
			{
				if (addMark)
				{
					target.Interact(new AlchemistDestroyAbility.AddMarkAction());
					addMark = false;
					removeMark = true;
				}

				Interact(new TurnAction(target.transform.position));
				// Every frame of sight restarts the attention timer, so a target is dropped only
				// after a full unbroken span unseen.
				attentionTimer.Reset();

				attackTimer.Advance();
				if (attackTimer.IsComplete())
				{
					Interact(new WatcherAttack.AttackAction(target.transform.position));
					attackTimer.Reset();
				}

				// Beyond 5 units it closes in, under 4.5 it steps one unit straight away from the
				// target, and in between it holds still.
				if (Vector3.Distance(transform.position, target.transform.position) > 5)
				{
					Interact(new MoveAction(target.transform.position));
				}
				else if (Vector3.Distance(transform.position, target.transform.position) < 4.5f)
				{
					Interact(new MoveAction(transform.position + (transform.position - target.transform.position).normalized));
				}
				else
				{
					Interact(new StopAction());
				}
			}
			else
			{
				if (removeMark)
				{
					target.Interact(new AlchemistDestroyAbility.RemoveMarkAction());
					addMark = true;
					removeMark = false;
				}

				Interact(new StopAction());
				attentionTimer.Advance();
				if (attentionTimer.IsComplete())
				{
					target = null;
				}
			}
		}
		else
		{
			Interact(new WanderingBehaviour.StartAutoMoveAction());
			Collider[] cols = Physics.OverlapSphere(transform.position, sightRange);
			// When several subjects are visible, the last one in the overlap results becomes the
			// target.
			for (int i = 0; i < cols.Length; i++)
			{
				GameObject subject = cols[i].gameObject;

				if (CanSee(subject))
				{
					target = subject;
				}
			}
		}

		// Either branch changes the light only when its state differs, with 30 units from the main
		// camera as the cut-off.
		if (Vector3.Distance(Camera.main.transform.position, transform.position) > 30 && eyeLight.enabled)
		{
			eyeLight.enabled = false;
		}
		else if (Vector3.Distance(Camera.main.transform.position, transform.position) <= 30 && !eyeLight.enabled)
		{
			eyeLight.enabled = true;
		}
	}

	/// <summary>
	/// Steps one unit away from each teammate standing closer than one unit.
	/// </summary>
	private void AvoidAllies()
	{
		Collider[] cols = Physics.OverlapSphere(transform.position, sightRange);
		foreach (Collider col in cols)
		{
			GameObject subject = col.gameObject;
			ActorClassifier classifier = subject.GetComponent<ActorClassifier>();
			if (classifier != null && classifier.team == actorClassifier.team)
			{
				if (Vector3.Distance(transform.position, subject.transform.position) < 1)
				{
					Interact(new MoveAction(transform.position + (transform.position - subject.transform.position).normalized));
				}
			}
		}
	}

	private bool CanSee(GameObject subject)
	{
		ActorClassifier classifier = subject.GetComponent<ActorClassifier>();
		if (classifier != null && classifier.team != actorClassifier.team)
		{
			// Only subjects whose stealth exceeds 0.6 can be seen at all.
			if (classifier.stealth > 0.6f)
			{
				Vector3 targetVector = (subject.transform.position - transform.position).normalized;
				// The cone is centred on forward: with fieldOfView 100, subjects up to 50 degrees
				// off axis qualify.
				if (Vector3.Angle(transform.forward, targetVector) < fieldOfView/2 && Vector3.Distance(transform.position, subject.transform.position) < sightRange)
				{
					Vector3 position = transform.position;
					RaycastHit hit;
					// The ray is one unit shorter than the distance, so Scene-layer geometry
					// within the last unit before the subject does not block sight.
					if (Physics.Raycast(position, targetVector, out hit, Vector3.Distance(position, subject.transform.position)-1, 1 << LayerMask.NameToLayer("Scene")) == false)
					{
						Draw.Line(position, subject.transform.position, Color.magenta);
						return true;
					}
				}
			}
		}
		return false;
	}

}
