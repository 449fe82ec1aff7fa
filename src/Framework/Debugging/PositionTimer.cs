/*
 * Measures wall-clock time for target to travel between two points. Timing starts when target
 * comes within 2 units of start. It stops within 2 units of finish and logs the elapsed TimeSpan.
 * Both points and the line between them are drawn in red each frame.
 */
using UnityEngine;
using System;

namespace Framework.Debugging
{
    /*
     * Classes
     */
    public class PositionTimer : Entities.CoreBehaviour
    {
        public Transform target;
        public Vector3 start;
        public Vector3 finish;
        public bool timeRunning = false;

        private DateTime startTime;
        private DateTime finishTime;

        protected override void InnerUpdate()
        {
            if (target == null)
            {
                return;
            }
            if (!timeRunning && Vector3.Distance(target.position, start) < 2)
            {
                timeRunning = true;
                // DateTime.Now is wall-clock time, so changes to Time.timeScale do not affect the
                // measurement.
                startTime = DateTime.Now;
            }
            if (timeRunning && Vector3.Distance(target.position, finish) < 2)
            {
                timeRunning = false;
                finishTime = DateTime.Now;
                Debug.Log("Time taken: " + (finishTime - startTime));
            }
            Draw.Axis(start, Color.red);
            Draw.Axis(finish, Color.red);
            Draw.Line(start, finish, Color.red);
        }
    }
}
