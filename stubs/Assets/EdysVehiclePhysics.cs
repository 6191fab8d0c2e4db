// Stand-in for Edy's Vehicle Physics' EVP.VehicleStandardInput (the car's input): a plain stand-in that keeps the reverse input and the hand brake.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        public float reverseInput;
        /// <summary>True once HandBrakeApplied was called.</summary>
        public bool handBrake;

        public void HandBrakeApplied()
        {
            handBrake = true;
        }
    }
}
