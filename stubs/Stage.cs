// Stand-in for the Unity engine: Stage, the host's entry that resets the scene and runs frames (stand-in only). Not the engine's code.
namespace UnityEngine
{
    /// Stand-in only: what the engine's player loop does, called by the host.
    public static class Stage
    {
        /// Stand-in only: forgets every object and prefab without any message, and resets time, input, random and physics.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.scene.ToArray())
                go.LeaveScene();
            GameObject.scene.Clear();
            Resources.Clear();
            Messages.pendingStarts.Clear();
            Object.pendingDestroys.Clear();
            Object.ResetInstanceIds();
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
            Physics.ResetState();
        }

        /// Stand-in only: one frame: Debug.BeginFrame, time advances by unscaledDeltaTime × timeScale, pending Starts,
        /// physics steps, Update, LateUpdate, pending destroys, Input.EndFrame.
        public static void Frame(float unscaledDeltaTime = 0.02f)
        {
            Debug.BeginFrame();
            float delta = unscaledDeltaTime * Time.timeScale;
            Time.deltaTime = delta;
            Time.smoothDeltaTime = delta;
            Time.time += delta;
            Messages.RunPendingStarts();
            Physics.Simulate(Time.deltaTime);
            Messages.SendToAll("Update");
            Messages.SendToAll("LateUpdate");
            Object.RunPendingDestroys();
            Input.EndFrame();
        }
    }
}
