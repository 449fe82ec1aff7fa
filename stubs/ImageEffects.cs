// Stand-in for the Unity engine: the standard assets' ColorCorrectionCurves, a Behaviour that only holds enabled. Not the engine's code.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : Behaviour
    {
    }
}
