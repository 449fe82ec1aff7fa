/*
 * A CoreBehaviour with no handlers, so its Receive rejects every action.
 */
using UnityEngine;
using Framework.Entities;

namespace Framework.Experiments
{
    /*
     * Classes
     */
    public class ExperimentalItemDefinitions : CoreBehaviour
    {
        protected override void InnerAwake()
        {

        }			
    }
}
