/*
 * Each IK pass pulls the left hand toward LHandPos1, using the Animator float parameter
 * "LHandWeight" as the blend, where 0 leaves the animated pose and 1 reaches the target.
 */
using UnityEngine;

public class IKScript : MonoBehaviour
{
    public Animator animator;
    public Transform LHandPos1;
    public float LHandWeight;
    // Start is called before the first frame update
    void Start()
    {
        // This replaces any Animator assigned in the Inspector with the one on this object.
        animator = this.GetComponent<Animator>();
    }
 private void OnAnimatorIK(int layerIndex)
    {
        LHandWeight = animator.GetFloat("LHandWeight");
        animator.SetIKPosition(AvatarIKGoal.LeftHand, LHandPos1.position);
        animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, LHandWeight);
    }



}
