/*
 * Turns keyboard input into movement, animation and interaction each frame, unless a global
 * FreezeAction has set the freeze flag. Axis input is snapped to -1, 0 or 1 and handed to
 * Interact, as a MoveAction toward a point one step ahead or as a StopAction. The same pass drives
 * the Animator and the sprite flip, toggles the journal panel on J, and then runs
 * CheckResponsives. That check picks the nearest Responsive within 2 units, shows its name label,
 * and sends it a RespondAction when E is pressed.
 */
using UnityEngine;
using Framework.Entities;
using Framework.Extensions;

public class AlchemistPlayerInput : CoreBehaviour
{
    public class FreezeAction : CoreAction { }
    public class UnfreezeAction : CoreAction { }

    /// <summary>
    /// The Responsive whose label is shown now, or null when nothing is in range.
    /// </summary>
    Responsive targetResponsive;
    GameObject visual;
    Animator animator;
    /// <summary>
    /// Set and cleared only by the global Freeze and Unfreeze handlers; while true, InnerUpdate
    /// skips all input, including the Responsive check.
    /// </summary>
    bool freeze;

    public JournalDisplay journalDisplay;

    protected override void InnerAwake()
    {
        AddGlobalActionHandler<FreezeAction>(this, Freeze);
        AddGlobalActionHandler<UnfreezeAction>(this, Unfreeze);

        visual = transform.RecursivelyFindChild("Visual").gameObject;
        animator = visual.GetComponent<Animator>();
    }

    protected override void InnerUpdate()
    {
        if (!freeze)
        {
            // BinaryCeil makes any nonzero axis value a full step. For example, horizontal 0.3
            // becomes 1, so a diagonal gives (1, 0, 1) with magnitude about 1.41.
            Vector3 directionInput = new Vector3(BinaryCeil(Input.GetAxis("Horizontal")), 0, BinaryCeil(Input.GetAxis("Vertical")));

            if (directionInput.magnitude > 0)
            {
                // The step is rotated into the object's frame and added to its current position,
                // giving a world-space target.
                Interact(new MoveAction(transform.position + transform.rotation * directionInput));

                // VerticalDirection is written only for nonzero z, so the animator keeps facing up
                // or down after purely sideways movement.
                if (directionInput.z != 0)
                    animator.SetFloat("VerticalDirection", directionInput.z);

                // Abs keeps the sprite's width and the sign of x picks the facing. For example, x
                // = -1 gives a negative scale, which mirrors the sprite.
                if (directionInput.x != 0)
                    visual.transform.localScale = new Vector3(Mathf.Abs(visual.transform.localScale.x) * directionInput.x, visual.transform.localScale.y, visual.transform.localScale.z);
            }
            else
            {
                Interact(new StopAction());
                // Replaying the current state at normalized time 0.25 on every idle frame holds
                // the animation on that one pose.
                animator.Play(animator.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0.25f);
            }
            
            // Maps rigidbody speed to the Speed parameter: 5 units per second gives 1.
            animator.SetFloat("Speed", gameObject.GetComponent<Rigidbody>().velocity.magnitude / 5);

            if(Input.GetKeyDown(KeyCode.J))
            {
                if (journalDisplay.gameObject.activeSelf)
                    journalDisplay.gameObject.SetActive(false);
                else
                    journalDisplay.gameObject.SetActive(true);
            }

            CheckResponsives();
        }
    }

    /// <summary>
    /// Checks for interactibles in the surroundings.
    /// </summary>
    void CheckResponsives()
    {
        // Starting at MaxValue lets the first Responsive found always win the first comparison.
        float minDist = float.MaxValue;
        Responsive found = null;
        // Distance is measured between transform positions, not to the collider surface, so a
        // large object can overlap the radius and still lose to a smaller, closer one.
        foreach (Collider collider in Physics.OverlapSphere(transform.position, 2))
        {
            GameObject gameObject = collider.gameObject;
            Responsive responsive = gameObject.GetComponent<Responsive >();

            if (responsive != null)
            {
                float dist = Vector3.Distance(transform.position, gameObject.transform.position);
                
                if (dist < minDist)
                {
                    minDist = dist;
                    found = responsive;
                }
            }
        }

        // When the nearest candidate changes, the old label is hidden before the new one is shown,
        // so only one label is visible.
        if (found != null && found != targetResponsive)
        {
            if(targetResponsive != null)
                targetResponsive.Interact(new Responsive.HideNameAction());
            targetResponsive = found;
            targetResponsive.Interact(new Responsive.ShowNameAction());
        }

        if(targetResponsive != null)
        {
            if (Input.GetKeyDown(KeyCode.E))
                targetResponsive.Interact( new Responsive.RespondAction(this));

            // After the switch above, a non-null found always equals targetResponsive, so in
            // practice this runs only when nothing is in range.
            if (found == null || found != targetResponsive)
            {
                targetResponsive.Interact(new Responsive.HideNameAction());
                targetResponsive = null;
            }

        }


    }

    void Freeze(FreezeAction action)
    {
        freeze = true;
    }

    void Unfreeze(UnfreezeAction action)
    {
        freeze = false;
    }

    /// <summary>
    /// Rounds away from zero. For axis values in [-1, 1] it returns -1, 0 or 1; for example, -0.2
    /// becomes -1.
    /// </summary>
    float BinaryCeil(float input)
    {
        if (input > 0)
            return Mathf.Ceil(input);
        else if (input < 0)
            return Mathf.Floor(input);
        else
            return 0;
    }
}
