/*
 * Ten seconds after each enable, one Bikers instance spawns at spawn_points, but only if the saved
 * "Switches" flag is 1 and no "bike_Enemy"-tagged object exists.
 */
using UnityEngine;

public class Right_Enemy_Spawn : MonoBehaviour
{
    public GameObject Bikers;
    public GameObject spawn_points;

    void OnEnable()
    {
        Invoke("Spawnner", 10f);
    }

    void Spawnner() {
        if (PlayerPrefs.GetInt("Switches") == 1) {
            Debug.Log("Right_Spawnner");
            int enemycount = GameObject.FindGameObjectsWithTag("bike_Enemy").Length;
            Debug.Log("En" + enemycount);
            if (enemycount == 0)
            {
                Instantiate(Bikers, spawn_points.transform.position, Quaternion.identity);
                // Resetting the flag blocks further spawns until "Switches" is set to 1 again.
                PlayerPrefs.SetInt("Switches", 0);
            }
        }
    }
}
