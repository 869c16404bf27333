/*
 * Button handlers for scene loading and pausing. Pausing shows PausePanle and freezes time by
 * setting Time.timeScale to zero, while Resume and Start set it back to one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GUIcontroller : MonoBehaviour
{
    public GameObject PausePanle;
    // Use this for initialization
    void Start()
    {
        // Time.timeScale is global and survives a scene load, so a zero left by a pause would
        // otherwise freeze the new scene.
        Time.timeScale = 1.0f;
        PausePanle.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MainMenu(){
        Application.LoadLevel(0);

    }

    public void Retry(){
        Application.LoadLevel(2);
    }

    public void EndlessRestart(){
		Application.LoadLevel ("Endless");
	}

	public void ObstaclesRestart(){
		Application.LoadLevel ("Fiting");
	}

    public void Resume(){
        Time.timeScale = 1.0f;
        PausePanle.SetActive(false);
    }

    public void PauseBtn()
    {
        SingeltonBase<AdsManager>.Instance.showInterstitialAds();
        PausePanle.SetActive(true);
        Time.timeScale = 0f;
    }



}
