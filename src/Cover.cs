/*
 * Empty component: its awake, update and trigger enter and exit handlers do nothing.
 */
using UnityEngine;
using Framework.Entities;

public class Cover : CoreBehaviour
{
    protected override void InnerAwake()
    {
    }

    protected override void InnerUpdate()
    {

    }

    void OnTriggerEnter(Collider other)
    {
    }

    void OnTriggerExit(Collider other)
    {
    }
}
