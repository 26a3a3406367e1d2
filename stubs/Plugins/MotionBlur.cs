// Stand-in for Unity's Standard Assets image effect MotionBlur: a camera effect that is only switched on and off here.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
