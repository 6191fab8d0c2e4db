// Stand-in for Simple Waypoint System's SWS.splineMove (movement along a path): a plain stand-in that only records Stop.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        /// <summary>True once Stop was called.</summary>
        public bool isStopped;

        public void Stop()
        {
            StopAllCoroutines();
            isStopped = true;
        }
    }
}
