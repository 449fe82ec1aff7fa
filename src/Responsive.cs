/*
 * Base for objects the player can use. Awake registers respond, show-name and hide-name handlers
 * on its own entity and creates a name label from the LabelUI resource 1.5 units above it. Start
 * parents the label, writes displayName into its Text child and hides it. Subclasses override
 * Respond, while ShowName and HideName only toggle the label.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework.Extensions;
using Framework.Entities;

public class Responsive : CoreBehaviour
{
    public class RespondAction : CoreAction
    {
        /// <summary>
        /// The sender is stored on the action, so Respond overrides can reach the player through
        /// GetSender.
        /// </summary>
        public RespondAction(CoreBehaviour sender) : base(sender) { }  
    }

    public class ShowNameAction : CoreAction { }
    public class HideNameAction : CoreAction { }

    public string displayName;

    GameObject label;

    protected override void InnerAwake()
    {
        AddActionHandler<RespondAction>(Respond);
        AddActionHandler<ShowNameAction>(ShowName);
        AddActionHandler<HideNameAction>(HideName);

        // The label is created unparented here and attached to this transform in InnerStart.
        label = (GameObject)Instantiate(Resources.Load<GameObject>("LabelUI"), transform.position + Vector3.up * 1.5f, Quaternion.Euler(0, -45, 0));
    }

    protected override void InnerStart()
    {
        // The text is written in start rather than awake, because subclasses set their default
        // displayName after base.InnerAwake returns.
        label.transform.SetParent(transform);

        Text text = label.transform.RecursivelyFindChild("Text").GetComponent<Text>();
        text.text = displayName;

        label.SetActive(false);
    }

    protected override void InnerUpdate()
    {
    }

    protected virtual void Respond(RespondAction action)
    {

    }

    protected void ShowName(ShowNameAction action)
    {
        label.SetActive(true);
    }

    protected void HideName(HideNameAction action)
    {
        label.SetActive(false);
    }
}
