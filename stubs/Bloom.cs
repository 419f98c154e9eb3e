// A plain stand-in for the Bloom image effect of Unity's standard assets: a renderer's effect, so it
// only keeps the settings that the scripts change and draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour
    {
        public float bloomThreshold = 0.5f;
        public int bloomBlurIterations = 2;
    }
}
