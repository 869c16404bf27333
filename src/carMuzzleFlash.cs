using UnityEngine;

/// <summary>
/// Shows the flash of the gun that fired and hides it again a moment later. Other scripts reach it
/// through Static, which is set in Awake.
/// </summary>
public class carMuzzleFlash : MonoBehaviour {

    public static carMuzzleFlash Static;
    public GameObject frontLeftFlash;
    public GameObject frontRightFlash;
    public GameObject backLeftFlash;
    public GameObject backRightFlash;

    void Awake()
    {
        Static = this;
    }
    public void flashPositionfrontLeft()
    {
        Flash(frontLeftFlash);
    }
    public void flashPositionFrontRight()
    {
        Flash(frontRightFlash);
    }
    public void flashPositionbackLeft()
    {
        Flash(backLeftFlash);
    }
    public void flashPositionbackRight()
    {
        Flash(backRightFlash);
    }
    void Flash(GameObject flash)
    {
        flash.SetActive(true);
        Invoke("HideFlashes", 0.1f);
    }
    void HideFlashes()
    {
        frontLeftFlash.SetActive(false);
        frontRightFlash.SetActive(false);
        backLeftFlash.SetActive(false);
        backRightFlash.SetActive(false);
    }
}
