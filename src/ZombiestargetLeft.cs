/*
 * Rebuilds the shared list of free left slots on enable from every object tagged
 * ZombiePositionLeft. Left zombies take slots from this list and return them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZombiestargetLeft : MonoBehaviour {

    public static List<GameObject> Avalabletargets;

    private void OnEnable()
    {
        Avalabletargets = new List<GameObject>();
        AddAllEnemies();
    }
    public void AddAllEnemies()
    {
        foreach (GameObject target in GameObject.FindGameObjectsWithTag("ZombiePositionLeft"))
            Avalabletargets.Add(target);

    }
}
