// Stand-in for Realistic Car Controller's car controller: control, speed (set by the host's
// driving), engine, gear change, damage and repair, camber and wheel fields.
using System.Collections;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public float speed;
    public bool engineRunning;

    public int currentGear;
    public bool changingGear;

    /// <summary>
    /// A collision clears repaired; setting repairNow repairs the car on the next Update.
    /// </summary>
    public bool repairNow;
    public bool repaired = true;

    public float frontCamber;
    public float rearCamber;
    public bool sleepingRigid;

    public RCC_WheelCollider FrontLeftWheelCollider;
    public RCC_WheelCollider FrontRightWheelCollider;
    public RCC_WheelCollider RearLeftWheelCollider;
    public RCC_WheelCollider RearRightWheelCollider;

    private const float GearShiftTime = 0.2f;

    public void StartCarEngine()
    {
        engineRunning = true;
    }

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }

    public IEnumerator ChangingGear(int gear)
    {
        changingGear = true;
        yield return new WaitForSeconds(GearShiftTime);
        currentGear = gear;
        changingGear = false;
    }

    void Update()
    {
        if (repairNow)
        {
            repaired = true;
            repairNow = false;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        repaired = false;
    }
}
