/*
 * Handles the back key on menu screens. Escape quits the app when backButton is hidden, and
 * otherwise Action steps back through the configured menu pairs.
 */
using UnityEngine;

/// <summary>
/// One back step: when DeactivateMenu is showing, ActivateMenu replaces it. isDisable also hides
/// backButton, so the next Escape quits.
/// </summary>
[System.Serializable]
public class ActivateAndDeactivateMenu
{
    public GameObject DeactivateMenu;
    public GameObject ActivateMenu;
    public bool isDisable = false;
}

public class BackButtonHandler : MonoBehaviour {
    public ActivateAndDeactivateMenu[] MenusCombinations;
    public GameObject backButton;
   public void Update()
   {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (backButton.activeSelf == false)
            {
                Application.Quit();
            }
            else
            {
                Action();
            }
        }
   }
    public void Action()
    {
        // All pairs are checked in the same press, so a swap that shows a later pair's
        // DeactivateMenu fires that pair too.
        foreach(ActivateAndDeactivateMenu combination in MenusCombinations)
        {
            if(combination.DeactivateMenu.activeSelf)
            {
                combination.ActivateMenu.SetActive(true);
                combination.DeactivateMenu.SetActive(false);
                if (combination.isDisable)
                {
                    backButton.SetActive(false);
                }
            }
        }
    }
}
