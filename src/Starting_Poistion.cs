/*
 * Runs a countdown race timer on the player object. Each frame it lowers the timer, shows whole
 * seconds in a Text and stores the distance to LastCube in a static field. Touching an object
 * named "Checkpoint_Cubes" adds time and turns on sounds that false_sound switches off two seconds
 * later. At zero the fail screen appears and the game freezes half a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Starting_Poistion : MonoBehaviour
{
    public GameObject Strting_Position;

    public GameObject Check_Point_Audio_Source;

    public float timer;
    public Text Time_Show;

    public GameObject MissionFail;

    int Show_Time;

    public GameObject Tna_Tan_Sound;

    public GameObject Amazing_sound;

    public GameObject cubes_checkpoint;
    public static float BikesDistanceTarget;
    public GameObject LastCube;

    void Start()
    {
        Debug.Log(timer);
        PlayerPrefs.SetInt("GameMode", 1);
        if (PlayerPrefs.GetInt("GameMode") != 1)
        {
            cubes_checkpoint.SetActive(true);
            Tna_Tan_Sound.SetActive(false);
            Amazing_sound.SetActive(false);
        }
        // Time.timeScale is global, so this undoes a freeze left by stop_bike.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("GameMode") == 1)
        {
            BikesDistanceTarget = (transform.position - LastCube.transform.position).magnitude;
            timer = timer - Time.deltaTime;
            // The cast truncates, so a timer of 5.9 shows 5 and starts the warning sound.
            Show_Time = (int)timer;
            Time_Show.text = Show_Time + "";

            if (Show_Time <= 5)
            {
                Tna_Tan_Sound.SetActive(true);
            }
            else
            {
                Tna_Tan_Sound.SetActive(false);
            }

            // Truncation makes this true once the timer drops below 1, for example 0.4.
            if (Show_Time == 0)
            {
                cubes_checkpoint.SetActive(false);
                Tna_Tan_Sound.SetActive(false);
                MissionFail.SetActive(true);
                Invoke("stop_bike", 0.5f);
            }
        }
    }
    void stop_bike()
    {
        Time.timeScale = 0;
    }
    void false_sound()
    {
        Check_Point_Audio_Source.SetActive(false);
        Amazing_sound.SetActive(false);
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.transform.name == "Checkpoint_Cubes")
        {
            // Passing from 3.2 to 15.2 also silences the warning, since 15 is above 5.
            timer = timer + 12;
            Check_Point_Audio_Source.SetActive(true);
            Amazing_sound.SetActive(true);
            Invoke("false_sound", 2);
        }
    }
}
