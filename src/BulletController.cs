/*
 * Moves a bullet sideways each frame in its own local space, left or right according to
 * PresentMoveSide.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    public enum BulletMove { left,right}
    public BulletMove PresentMoveSide;
    public float Speed = 0.5f;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        switch (PresentMoveSide)
        {
            case BulletMove.left:
                // The default Speed of 0.5 gives 5 units per second.
                transform.Translate(Vector3.left * Speed * 10 * Time.deltaTime);
                break;
            case BulletMove.right:
                transform.Translate(Vector3.right * Speed * 10 * Time.deltaTime);
                break;
        }
        
    }
}
