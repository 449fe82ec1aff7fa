/*
 * Loops a PhysicsMover through positions in order, advancing once it is within 0.5 units of the
 * current one and wrapping back to the first. positions must not be empty.
 */
using UnityEngine;
using Framework.ActorComponents;

public class MovingPlatform : PhysicsMover
{
    public Vector3[] positions;
    int positionIndex;

    protected override void InnerStart()
    {
        
    }

    protected override void InnerUpdate()
    {
        MoveToward(positions[positionIndex], 3000, 10f, new Vector3(1, 1, 1));

        if (Vector3.Distance(transform.position, positions[positionIndex]) < 0.5f)
        {
            positionIndex++;

            if(positionIndex >= positions.Length)
            {
                positionIndex = 0;
            }
        }
    }
}
