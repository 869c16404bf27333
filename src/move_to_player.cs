/*
 * Turns the enemy around and switches it to its attack animation when enabled. It then subtracts
 * 10 from the shared static player power every second and checks a PlayerPrefs flag every 0.1 s
 * for hits on itself. When its power reaches zero, it stops attacking, sets the crash animation,
 * disables itself after 1 s and destroys itself after 2 s.
 */
using UnityEngine;

public class move_to_player : MonoBehaviour {
	public GameObject text;
	public Animator anim;
	public float Enemy_power;

	void OnEnable () {
		text = GameObject.FindWithTag("text");
		// E_dam schedules itself again each time it runs, so this starts a polling loop that
		// repeats every 0.1 s.
		Invoke("E_dam",0f);
		Enemy_power=5f;
		// This call repeats itself every second until E_dam cancels it.
		Invoke("PLayer_Damage",0f);
		transform.Rotate(0,-180f,0);
		anim=this.gameObject.GetComponent<Animator>();
		anim.SetBool("Ride",false);
		anim.SetBool("L_Attack",true);
		}



	void Update () {
		Debug.Log("E_Power"+Enemy_power);
		if(play_clipofdeath.player_power==0)
		{Invoke("Missio_Fail",0);}		
		}

	void anim_text_false()
	{
		Debug.Log("sads");
		text.GetComponent<Animator>().enabled=false;
	}

	void Missio_Fail()
	{
		PlayerPrefs.SetInt("g_over",1);
		Debug.Log("Missio_Fail");
	}

	void PLayer_Damage()
	{
		play_clipofdeath.player_power-=10;
		text.GetComponent<Animator>().enabled=true;

		// The text animator stays on for 0.7 s after each hit.
		Invoke("anim_text_false",0.7f);

		Invoke("PLayer_Damage",1f);
	}

	void Hide_Enmey()
	{
		Destroy (gameObject);
	}

	void remove_scripts()
	{
		
		this.GetComponent<move_to_player> ().enabled=false;
	}

	void E_dam()
	{
		Invoke("E_dam",0.1f);

		// A value of 2 counts as one hit, and resetting it to 0 makes each flag count only once;
		// from 5, the fifth hit brings power to 0.
		if(PlayerPrefs.GetInt("E_Damge")==2)	
			{	
				Enemy_power=Enemy_power-1;
		
				PlayerPrefs.SetInt("E_Damge",0);


			if (Enemy_power<=0)
			{
				
				CancelInvoke("PLayer_Damage");
				anim.SetBool("crash",true);
				anim.SetBool("L_Attack",false);
				Invoke("remove_scripts",1f);
				Invoke("Hide_Enmey",2f);
			}

			}			
	}



}
