/*
 * Shows exactly one of the assigned bike objects, and the right and left arrow keys cycle through
 * them, wrapping at either end. curBikeNo holds the shown index, and every change goes through
 * SetBike.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    public GameObject[] bikes;
    int curBikeNo = 0;

    void Start()
    {
        SetBike(curBikeNo);
    }
    void SetBike(int bikeNo) {

        for (int i = 0; i < bikes.Length; i++) {
            bikes[i].SetActive(false);
        }

        bikes[bikeNo].SetActive(true);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow)) {
            curBikeNo++;
            // With three bikes, pressing right at index 2 gives 3, which wraps to 0. Pressing left
            // at 0 gives -1, which wraps to 2.
            if (curBikeNo >= bikes.Length)
            {
                curBikeNo = 0;
                SetBike(curBikeNo);
            }
            else
            {
                SetBike(curBikeNo);
            }
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            curBikeNo--;
            if (curBikeNo < 0)
            {
                curBikeNo = bikes.Length - 1;
                SetBike(curBikeNo);
            }
            else
            {
                SetBike(curBikeNo);
            }
        }
    }
}
