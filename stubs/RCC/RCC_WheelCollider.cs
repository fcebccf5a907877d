// Stand-in for Realistic Car Controller's wheel: gives the WheelCollider on its own object.
using UnityEngine;

public class RCC_WheelCollider : MonoBehaviour
{
    public WheelCollider wheelCollider
    {
        get { return GetComponent<WheelCollider>(); }
    }
}
