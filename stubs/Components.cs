// Stand-in for the Unity engine: Animator, renderers, Light, Camera, AudioClip and CharacterController as plain data, only what src/ calls. Not the engine's code.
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
            current = new AnimatorStateInfo(stateNameHash, normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return current;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly int hash;
        readonly float time;

        internal AnimatorStateInfo(int fullPathHash, float normalizedTime)
        {
            hash = fullPathHash;
            time = normalizedTime;
        }

        public int fullPathHash
        {
            get { return hash; }
        }

        public float normalizedTime
        {
            get { return time; }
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

    /// Each renderer has its own material; a clone gets a copy of the original's.
    public class MeshRenderer : Component
    {
        public Material material = new Material();

        internal override void CopyFrom(Component original)
        {
            Material from = ((MeshRenderer)original).material;
            material = from == null ? null : new Material { color = from.color };
        }
    }

    public class Light : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        /// The enabled Camera of the active object named "Main Camera", else the first enabled Camera of an active object.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                {
                    if (!camera.enabled) continue;
                    if (camera.name == "Main Camera") return camera;
                    if (first == null) first = camera;
                }
                return first;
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
