// Stand-in for Pigeon Coop Toolkit's Better Trails (PigeonCoopToolkit.Effects.Trails SmokeTrail and Trail): a plain stand-in that keeps the Emit flag and draws nothing.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public class SmokeTrail : MonoBehaviour
    {
        public bool Emit;
    }

    public class Trail : MonoBehaviour
    {
        public bool Emit;
    }
}
