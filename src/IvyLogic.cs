/*
 * When a new day starts, switches this person's dialog file if no object named Papa is in the
 * scene. The global NewDay subscription is made in InnerAwake and removed in OnDestroy.
 */
using Framework.Entities;
using Framework.Sharing;
using Framework.InteractionSystem;
using UnityEngine;

public class IvyLogic : CoreBehaviour
{
    protected override void InnerAwake()
    {
        AddGlobalActionHandler<DayDirector.NewDayAction>(this, NewDay);
    }

    protected override void InnerUpdate()
    {
    }

    void OnDestroy()
    {
        ServiceLocator<ActionMediator, NullActionMediator>.Get().Unsubscribe<DayDirector.NewDayAction>(this);
    }

    void NewDay(DayDirector.NewDayAction action)
    {
        if (GameObject.Find("Papa") == null)
        {
            // Needs a PersonResponsive on the same object; later days never switch the file back.
            GetComponent<PersonResponsive>().dialogFile = "IvyNoPapaDialogs";
        }
    }
}
