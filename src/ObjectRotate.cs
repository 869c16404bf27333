/*
 * Spins the object about its vertical axis at speed degrees per second while the screen is
 * untouched. While a finger moves, the yaw comes from horizontal drag input instead.
 */
using UnityEngine;

public class ObjectRotate : MonoBehaviour {

    public float speed ;

    Vector2 FirstTouchPos;
    Vector2 LastTouchPos;

    float xMinLimit = -360f;
    float xMaxLimit = 360f;

    float x = 0.0f;
    	
    void Update ()
    {
        if (Input.touchCount > 0)
        {
            // A touch that is not moving leaves the object still, since the auto-spin runs only
            // with no touches.
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
     
                // Each unit of Mouse X input moves the yaw by 1.75 degrees (250 × 0.007).
                x -= Input.GetAxis("Mouse X") * 250 * 0.007f;
                x = ClampXAngle(x, xMinLimit, xMaxLimit);
                transform.rotation = Quaternion.Euler(0, x, 0);
 
                }

        }
        else
        {
            transform.Rotate(new Vector3(0,speed * Time.deltaTime , 0));
        }

    }

    /// <summary>
    /// Wraps an angle past ±360 back by one turn, then clamps it, so 365 becomes 5.
    /// </summary>
    private float ClampXAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);



    }

    private void rotateRight()
    {
        speed = -speed;
    }

    private void rotateLeft()
    {
        speed = 1 * speed;
    }

}
