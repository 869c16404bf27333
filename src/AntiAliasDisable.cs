using UnityEngine;

public class AntiAliasDisable : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// The main camera must carry the Antialiasing image effect when Start runs.
		Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing> ().enabled = false;
	}
	
	
}
