/*
 * Holds a team number and a stealth Stat with base 1; its Awake and Update hooks are empty.
 */
using UnityEngine;
using Framework.Entities;
using Framework.StatSystem;

public class ActorClassifier : CoreBehaviour
{
    public int team;
    public Stat stealth = new Stat(1);
    protected override void InnerAwake()
    {
    }

    protected override void InnerUpdate()
    {
    }
}
