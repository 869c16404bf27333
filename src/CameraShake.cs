/*
 * Shakes a transform while shake is above zero, offsetting it by a random amount up to shakeAmount
 * from the position recorded on enable.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
 	
    public Transform camTransform;



    private Vector3 originalPos;
    public static CameraShake Static;
    public float shake = 0f;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
     void Awake()
    {
      if (camTransform == null)
      {
         camTransform = GetComponent<Transform>();
      }
            Static = this;
    }
     void OnEnable()
      {
         // The rest position is captured on each enable, and every shake frame offsets from it.
         originalPos = camTransform.localPosition;
     }
     void Update()
     {
      if (shake > 0)
      {
         camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
  
         // The shake time counts down by deltaTime × decreaseFactor, so 1 second of shake lasts 1
         // s at the default factor.
         shake -= Time.deltaTime * decreaseFactor;
      }
      else
      {
         // Clamps a negative count to zero and snaps the transform back to rest.
         shake = 0f;
         camTransform.localPosition = originalPos;
      }
    }
}
