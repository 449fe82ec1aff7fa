/*
 * Each frame, picks Maro's dialog file and position from the number of PersonResponsive objects in
 * the scene: exactly one selects the free dialog and the second position marker, and any other
 * count selects the first.
 */
using Framework.Entities;
using UnityEngine;

public class MaroLogic : CoreBehaviour
{
    protected override void InnerAwake()
    {
    }

    protected override void InnerUpdate()
    {
        if (FindObjectsOfType<PersonResponsive>().Length != 1)
        {
            GetComponent<PersonResponsive>().dialogFile = "MaroDialogs";
            transform.position = GameObject.Find("MaroPos1").transform.position;

        }
        else
        {
            GetComponent<PersonResponsive>().dialogFile = "MaroFreeDialogs";
            transform.position = GameObject.Find("MaroPos2").transform.position;
        }
    }
}
