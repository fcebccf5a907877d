/*
 * Links two UI sliders to the suspension spring target positions of the selected car's front and
 * rear wheel colliders, and saves the values per car in PlayerPrefs. UpdateSuspen reads the car id
 * and the saved values, or a default of 0.41, and applies them. FrontSuspention and RearSuspention
 * apply the current slider value and store it under a key ending in the car id.
 */
using Malee;
using UnityEngine;
using UnityEngine.UI;

public class carsuspen : MonoBehaviour
{
    public Slider FrontSlider;
    public Slider RearSlider;
    /// <summary>
    /// Indexes MenumanagerScript.Cars and suffixes the saved keys; car 3 uses
    /// FrontWheelSuspention3.
    /// </summary>
    public int carid;
    public Menumanager MenumanagerScript;
    // Start is called before the first frame update
    void Start()
    {
        carid = PlayerPrefs.GetInt("Carid");
        UpdateSuspen();
    }
    public void UpdateSuspen()
    {
        // Read again here, so calling this after the selected car changes loads that car's values.
        carid = PlayerPrefs.GetInt("Carid");
        if (PlayerPrefs.HasKey("FrontWheelSuspention" + carid))
        {
            FrontSlider.value = PlayerPrefs.GetFloat("FrontWheelSuspention" + carid);
            ChangeFrontSuspention(FrontSlider.value);
        }
        else
        {
            // No saved value: the 0.41 default is applied but not written to PlayerPrefs.
            FrontSlider.value = 0.41f;
            ChangeFrontSuspention(FrontSlider.value);
        }
        if (PlayerPrefs.HasKey("RearWheelSuspention" + carid))
        {
            RearSlider.value = PlayerPrefs.GetFloat("RearWheelSuspention" + carid);
            ChangeRearSuspention(RearSlider.value);
        }
        else
        {
            RearSlider.value = 0.41f;
            ChangeRearSuspention(RearSlider.value);
        }
    }
    void ChangeFrontSuspention(float Value)
    {
        FrontSlider.value = Value;
        // JointSpring is a struct, so the copy is changed and then assigned back to the collider.
        JointSpring sp = MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().FrontLeftWheelCollider.wheelCollider.suspensionSpring;
        sp.targetPosition = FrontSlider.value;
        MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().FrontLeftWheelCollider.wheelCollider.suspensionSpring = sp;
        JointSpring sp1 = MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().FrontRightWheelCollider.wheelCollider.suspensionSpring;
        sp1.targetPosition = FrontSlider.value;
        MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().FrontRightWheelCollider.wheelCollider.suspensionSpring = sp1;
    }
    public void FrontSuspention()
    {
        ChangeFrontSuspention(FrontSlider.value);
        // Saves under the carid read at the last Start or UpdateSuspen call.
        PlayerPrefs.SetFloat("FrontWheelSuspention" + carid, FrontSlider.value);
    }
    void ChangeRearSuspention(float Value)
    {
        RearSlider.value = Value;
        JointSpring sp = MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().RearLeftWheelCollider.wheelCollider.suspensionSpring;
        sp.targetPosition = RearSlider.value;
        MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().RearLeftWheelCollider.wheelCollider.suspensionSpring = sp;

        JointSpring sp1 = MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().RearRightWheelCollider.wheelCollider.suspensionSpring;
        sp1.targetPosition = RearSlider.value;
        MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().RearRightWheelCollider.wheelCollider.suspensionSpring = sp1;
    }
    public void RearSuspention()
    {
        ChangeRearSuspention(RearSlider.value);
        PlayerPrefs.SetFloat("RearWheelSuspention" + carid, RearSlider.value);
    }
}
