// Stand-in for the Unity engine: Animator, renderers, Light, Camera, AudioClip and CharacterController as plain data, only what src/, the start and the tests call. Not the engine's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// Holds its float parameters and the state last played; it animates nothing.
    public class Animator : Behaviour
    {
        /// Stand-in only: public so that the host can show the values by name.
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        AnimatorStateInfo current;

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            current = new AnimatorStateInfo(stateNameHash);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return current;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly int hash;

        internal AnimatorStateInfo(int fullPathHash)
        {
            hash = fullPathHash;
        }

        public int fullPathHash
        {
            get { return hash; }
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    /// Each renderer has its own material (a clone gets a new, white one).
    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class Light : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        /// The enabled Camera of the active object named "Main Camera" (the MainCamera tag here), else null.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                    if (camera.enabled && camera.name == "Main Camera")
                        return camera;
                return null;
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// Moves its transform by the given motion; it collides with nothing.
    public class CharacterController : Component
    {
        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
        }
    }
}
