/*
 * Lets a villager talk to the player once per day, showing that day's line from a dialog file and
 * giving medicinal herbs to the talker's bag. InnerAwake subscribes to the global NewDay action
 * and spawns a dialog panel from Resources; InnerStart parents that panel to the person and hides
 * it. Each NewDay records the day number and allows a conversation again. A MarkForDeath action
 * announces a report and a journal entry and attaches a mark object.
 */
using Framework.Entities;
using UnityEngine;
using Framework.InteractionSystem;
using Framework.StatSystem;
using Framework.Debugging;
using Framework.Sharing;
using Framework.Utility;
using Framework.ActorComponents;

public class PersonResponsive : Responsive
{
    public DialogBehaviour dialog;
    public string dialogFile;
    private int currentDay;
    /// <summary>
    /// Set by the first response of a day and cleared by NewDay, so further talks that day do
    /// nothing.
    /// </summary>
    private bool doneToday;
    public class ReportSpokenToAction : CoreAction { public ReportSpokenToAction(CoreBehaviour sender) : base(sender) { } }
    public class MarkForDeathAction : CoreAction { public MarkForDeathAction() { } }
    /// <summary>
    /// Number of herbs added to the talker's bag on each daily talk.
    /// </summary>
    public int giftCount = 3; 

    protected override void InnerAwake()
    {
        base.InnerAwake();
        AddGlobalActionHandler<DayDirector.NewDayAction>(this, NewDay);
        AddActionHandler<MarkForDeathAction>(MarkForDeath);

        if (displayName == string.Empty)
        {
            displayName = "Person";
        }

        // The panel is spawned three units above the person, turned -45 degrees about Y; it is
        // parented and hidden only in InnerStart.
        dialog = ((GameObject)Instantiate(Resources.Load("DialogUI"), transform.position + Vector3.up * 3, Quaternion.Euler(0, -45, 0))).GetComponent<DialogBehaviour>();
    }

    protected override void InnerStart()
    {
        base.InnerStart();

        dialog.transform.SetParent(transform);
        dialog.gameObject.SetActive(false);
    }

    protected override void InnerUpdate()
    {
    }

    protected override void Respond(RespondAction action)
    {
        if (!doneToday)
        {
            Debug.Log(displayName + " responds. You are talking to them.");
            
            // Herbs go to the sender's AlchemistBag when it has one, before and apart from any
            // dialog.
            AlchemistBag bag = action.GetSender().GetGameObject().GetComponent<AlchemistBag>();
            if(bag != null)
            {
                bag.medHerbsCount += giftCount;
                
            }
            
            if (dialog != null)
            {
                // dialogFile is read again on each talk, so a file switched by IvyLogic or
                // PapaLogic takes effect at once.
                string[] dialogs = Journal.LoadText(dialogFile);
                // Days past the end of the file show the first line, and so does day 0, before any
                // NewDay action; currentDay is 1-based.
                if (currentDay > dialogs.Length || currentDay < 1)
                {
                    dialog.text = dialogs[0];
                }
                else
                {
                    dialog.text = dialogs[currentDay - 1];
                }
                
                dialog.gameObject.SetActive(true);
                dialog.Refresh();
            }

            doneToday = true;
        }
    }

    void NewDay(DayDirector.NewDayAction action)
    {
        currentDay = action.dayNumber;
        doneToday = false;
        
    }
    
    void MarkForDeath(MarkForDeathAction action)
    {
        Announce(new ReportSpokenToAction(this));
        Announce(new Journal.AddEntryAction(displayName + " will not wake up tomorrow."));

        // The mark sits at the person's position and is parented, so it moves with them and is
        // destroyed with them.
        GameObject mark = (GameObject)Instantiate(Resources.Load("Mark"), transform.position, new Quaternion());
        mark.transform.SetParent(transform);
    }
}
