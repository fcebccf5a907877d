/*
 * Loads, applies and saves front and rear camber for the car picked by the saved Carid. Stored
 * values, or 0.55 when none exist, go through the two sliders onto that car's controller in
 * MenumanagerScript.Cars. The public slider handlers save the values under keys such as
 * FrontWheelCamber3 for car 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarCamber : MonoBehaviour
{
    public Slider FrontSlider;
    public Slider RearSlider;

    /// <summary>
    /// Indexes MenumanagerScript.Cars, so it must be a valid index into that array.
    /// </summary>
    public int carid;
    public Menumanager MenumanagerScript;

    // Use this for initialization
    void Start()
    {
        carid = PlayerPrefs.GetInt("Carid");
        UpdateCamber();
    }
    public void UpdateCamber()
    {
        // Carid is read again here, so a call made after the selection changes works on the newly
        // chosen car.
        carid = PlayerPrefs.GetInt("Carid");
        if (PlayerPrefs.HasKey("FrontWheelCamber" + carid))
        {
            FrontSlider.value = PlayerPrefs.GetFloat("FrontWheelCamber" + carid);
            ChangeFrontCamber(FrontSlider.value);
        }
        else
        {
            // With no saved value, 0.55 is shown and applied, but nothing is written until
            // FrontSuspention runs.
            FrontSlider.value = 0.55f;
            ChangeFrontCamber(FrontSlider.value);
        }
        if (PlayerPrefs.HasKey("RearWheelCamber" + carid))
        {
            RearSlider.value = PlayerPrefs.GetFloat("RearWheelCamber" + carid);
            ChangeRearCamber(RearSlider.value);
        }
        else
        {
            RearSlider.value = 0.55f;
            ChangeRearCamber(RearSlider.value);
        }
    }
    void ChangeFrontCamber(float Value)
    {
        // Writing through the slider clamps Value to the slider's range, and the clamped number is
        // what reaches the car controller.
        FrontSlider.value = Value;
        MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().frontCamber = FrontSlider.value;
        MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().sleepingRigid = false;
    }
    public void FrontSuspention()
    {
        ChangeFrontCamber(FrontSlider.value);
        PlayerPrefs.SetFloat("FrontWheelCamber"+ carid, FrontSlider.value);
    }

    void ChangeRearCamber(float Value)
    {
        RearSlider.value = Value;
        MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().rearCamber = RearSlider.value;
        MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().sleepingRigid = false;
    }
    public void RearSuspention()
    {
        ChangeRearCamber(RearSlider.value);
        PlayerPrefs.SetFloat("RearWheelCamber" + carid, RearSlider.value);
    }
    public void Slipingrigid(bool state)
    {
        MenumanagerScript.Cars[carid].GetComponent<RCC_CarControllerV3>().sleepingRigid = state;
    }
}
