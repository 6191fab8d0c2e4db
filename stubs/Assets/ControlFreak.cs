// Stand-in for Control Freak's CFInput (touch input): a plain stand-in that hands on to UnityEngine.Input.
using UnityEngine;

public static class CFInput
{
    public static float GetAxis(string axisName)
    {
        return Input.GetAxis(axisName);
    }
}
