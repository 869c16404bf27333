/*
 * Rebuilds the shared list of free right slots on enable from every object tagged
 * ZombiePositionRight. Right zombies take slots from this list and return them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZombiestargetRight : MonoBehaviour {

    public static List<GameObject> Avalabletargets;

    private void OnEnable()
    {
        Avalabletargets = new List<GameObject>();
        AddAllEnemies();
    }
    public void AddAllEnemies()
    {
        foreach(GameObject target in GameObject.FindGameObjectsWithTag("ZombiePositionRight"))
            Avalabletargets.Add(target);

    }
}
