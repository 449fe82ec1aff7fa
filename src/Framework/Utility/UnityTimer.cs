/*
 * Counts up toward an end time using frame time and latches a complete flag once the end is
 * reached. Callers advance it once per frame, poll IsComplete and call Reset to start again; the
 * public time string mirrors progress as current/end.
 */
using System;
using UnityEngine;

namespace Framework.Utility
{
    [Serializable]
    public class UnityTimer
    {
        public string time;
        private float end;
        private float current;
        private bool complete;

        public UnityTimer(float end, bool startComplete)
        {
            this.end = end;
            // With startComplete true the timer starts finished at current = end and stays
            // complete until Reset.
            if (startComplete)
            {
                this.complete = true;
                this.current = end;
            }
            else
            {
                this.complete = false;
                this.current = 0;
            }
        }

        public void SetEnd(float end)
        {
            this.end = end;
        }

        public void SetComplete(bool complete)
        {
            this.complete = complete;
        }

        public void Advance()
        {
            // Time.smoothDeltaTime is a smoothed frame duration, so elapsed time only approximates
            // real time.
            current += Time.smoothDeltaTime;
            time = current + "/" + end;

            // Once set, complete stays true until Reset or SetComplete, even if SetEnd later
            // raises the end.
            if (current >= end)
            {
                complete = true;
            }
        }

        public bool IsComplete()
        {
            return complete;
        }
        
        public float GetCurrent()
        {
            return current;
        }

        public float GetEnd()
        {
            return end;
        }

        public void Reset()
        {
            complete = false;
            current = 0;
        }
    }
}
