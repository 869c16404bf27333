/*
 * Runs the level's timeline. It shows two intro objects in turn, resets the player power to 100
 * and steps through four stages. Each stage stores its number under "Resume", shows one of four
 * texts, turns on a particle object and raises Time.timeScale. Update copies player power into the
 * UI text and enables the AudioSource once "g_over" is 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class play_clipofdeath : MonoBehaviour {
private AudioSource audio_source;
	public Text power_health;
	/// <summary>
	/// This is static, so every move_to_player instance reads and lowers the same value.
	/// </summary>
	public static float player_power;
	public GameObject[] ready_Go;
	public GameObject[] texts;
	public GameObject[] Particles;
	void Start () {
		ready_Go [0].SetActive (true);
		Invoke ("R_g", 1f);
		player_power=100;

		Invoke("X_one",0f);	
	
	}
	void R_g(){
		ready_Go [0].SetActive (false);
		ready_Go [1].SetActive (true);
		
		Invoke ("Hide_GO", 1.5f);
	
	}
	void Hide_GO()
	{
		ready_Go [1].SetActive (false);
	
	}	
	
	void X_one()
	{

		PlayerPrefs.SetInt ("Resume",1);
		texts[0].SetActive (true);
		texts[1].SetActive (false);
		texts[2].SetActive (false);
		texts[3].SetActive (false);

		Time.timeScale = 1.2f;
		// Invoke delays count scaled time, so at timeScale 1.2 this 172 s wait lasts about 143
		// real seconds.
		Invoke ("X_two", 172);
	
	}
	void X_two()
	{

		PlayerPrefs.SetInt ("Resume",2);
		Particles[0].SetActive (true);
		texts[0].SetActive (false);
		texts[1].SetActive (true);
		texts[2].SetActive (false);
		texts[3].SetActive (false);
		Invoke ("X_three", 158);
		// The 158 s delay is counted at the new 1.4 scale, which is about 113 real seconds.
		Time.timeScale = 1.4f;
	}
	void X_three()
	{

		PlayerPrefs.SetInt ("Resume",3);
		Particles[1].SetActive (true);
		texts[0].SetActive (false);
		texts[1].SetActive (false);
		texts[2].SetActive (true);
		texts[3].SetActive (false);
		Time.timeScale = 1.6f;
		Invoke ("X_four", 154);
	
	}
	void X_four()
	{

		PlayerPrefs.SetInt ("Resume",4);
		Particles[2].SetActive (true);
		texts[0].SetActive (false);
		texts[1].SetActive (false);
		texts[2].SetActive (false);
		texts[3].SetActive (true);
		// This is the final stage, and nothing more is scheduled after it.
		Time.timeScale = 1.8f;
	}
	void Update () {

	if(player_power<0){
			}else{

			// Negative values are not shown, so the text keeps its last non-negative value.
			power_health.text=""+player_power;}

		if(PlayerPrefs.GetInt("g_over")==1)
		{			
		transform.GetComponent<AudioSource> ().enabled = true;
			}
	}
}
