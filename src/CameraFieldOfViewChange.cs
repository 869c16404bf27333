/*
 * Eases the attached camera's field of view toward a target. SmoothChangeFov sets the target, and
 * Reset returns it to the field of view read in Start.
 */
using UnityEngine;

public class CameraFieldOfViewChange : MonoBehaviour
{
    private Camera thisCamera;
    public float targetFiledOfViewValue = 90;
    public float SpeedtoChange;
    private float currentFOV;
    private float incrementCount;
    public static CameraFieldOfViewChange Static;
   
	void Start ()
	{
       Static = this;
       thisCamera = GetComponent<Camera>();
       currentFOV = thisCamera.fieldOfView;
       // The target starts equal to the current value, so nothing moves until a change is
       // requested.
       targetFiledOfViewValue = currentFOV;
	}
    public void Reset()
    {
        targetFiledOfViewValue = currentFOV;
    }
    public void SmoothChangeFov(float target)
    {
        targetFiledOfViewValue = target;
    }
    void Update()
    {
        incrementCount = SpeedtoChange*Time.deltaTime;
        if (thisCamera.fieldOfView != targetFiledOfViewValue)
        {
            incrementCount = SpeedtoChange*Time.deltaTime;
            // Each frame the Lerp closes a SpeedtoChange × deltaTime share of the gap, so the
            // change slows near the target. For example, a speed of 2 at 60 fps closes about 3.3%
            // per frame.
            thisCamera.fieldOfView = Mathf.Lerp(thisCamera.fieldOfView,targetFiledOfViewValue, incrementCount);
        }
    }
}
