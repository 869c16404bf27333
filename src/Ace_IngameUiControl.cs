/*
 * Runs the in-game HUD and the pause and end menus. While the game is not over, each frame it
 * redraws the distance, kill, cash and nitro counters from public fields that zombies and other
 * scripts change, and Escape pauses, resumes or, after game over, loads scene index 1. Buttons
 * send a string to OnButtonClick, which pauses through Time.timeScale, fires the car guns, loads
 * scenes or starts nitro. Nitro draws on a per-vehicle stock that Start reads from PlayerPrefs,
 * and DisableN2oSpeed undoes it. GameEnd acts only on its first call: it saves the best distance
 * and shows the end menu half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ace_IngameUiControl : MonoBehaviour {

    public GameObject ResumeMenuParent;
    public GameObject GameEndMenuParent;
    public GameObject HudMenu;

    public int ingamebestDistance;
    public int inGameDistance;
    public int inGameKillsCount = 0;
    public int inGameCashCount = 0;
    /// <summary>
    /// Default stock. Start replaces it for VehicleIndex 0, 1 or 2 with a base of 2, 3 or 4 plus
    /// the saved upgrade count, and any other index keeps 2.
    /// </summary>
    public int inGameNitrousCount = 2;

    public Text cashCountText;
    public Text ZombiekillsText;
    public Text distanceCountText;
    public Text bestDistancecount;
    /// <summary>
    /// Assigned in Start. Zombies reach this HUD through it to add kills and cash and to drain
    /// player health.
    /// </summary>
    public static Ace_IngameUiControl Static;
    public Text nitrousCount_ForButtonMode;
    public Text nitrousCount_ForAccelarationMode;
    public Image playerhealthimage;


    /// <summary>
    /// True while a boost runs. It blocks a second N20 press, and a zombie that reaches its car
    /// slot while it is set dies instead of attacking.
    /// </summary>
    public bool isN2o = false;

    /// <summary>
    /// Latch that limits GameEnd's work to one run for this instance.
    /// </summary>
    bool doOnce = false;

    /// <summary>
    /// Unrounded seconds of play since the start. inGameDistance is this value rounded.
    /// </summary>
    float distanceCount;

    private void OnEnable()
    {
        // The HUD starts hidden, and the Resume branch of OnButtonClick is one place that shows it
        // again.
        HudMenu.SetActive(false);
    }
    void Start()
    {
        Static = this;
        // Example: VehicleIndex 1 with a saved Nitrous2 of 2 gives 3 + 2 = 5 charges.
        if (PlayerPrefs.GetInt("VehicleIndex", 0) == 0)
        {
            inGameNitrousCount = 2 + PlayerPrefs.GetInt("Nitrous1");
        }

        else if (PlayerPrefs.GetInt("VehicleIndex", 0) == 1)
        {
            inGameNitrousCount = 3 + PlayerPrefs.GetInt("Nitrous2");
        }
        else if (PlayerPrefs.GetInt("VehicleIndex", 0) == 2)
        {
            inGameNitrousCount = 4 + PlayerPrefs.GetInt("Nitrous3");
        }
       
        // inGameDistance is still 0 here, so for a saved best of 0 or more this only displays the
        // stored value.
        BestDistance();

    }
    void Update()
    {
        // Counters stop updating once the game is over.
        if (!GameController.Static.isgameOver)
        {
            Distance_IngameCount();
            Kills_IngameCount();
            Cash_IngameCount();
            NitrousCount();
        }
        // After game over, Escape loads scene index 1. Otherwise it resumes when the pause menu
        // shows, or pauses when the HUD shows. With neither menu active the key does nothing.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (GameController.Static.isgameOver == true)
            {
                Application.LoadLevelAsync(1);
            }
            else if (ResumeMenuParent.activeSelf)
            {
                OnButtonClick("Resume");
            }
            else if (HudMenu.activeSelf)
            {
                OnButtonClick("Pause");
            }
        }
    }

    public void DecreasePlayerHealth()
    {
        // One step removes 0.0005 of the bar. Attacking zombies call this every frame, so at 60
        // fps each one drains about 0.03 per second.
        playerCarControl.Static.health -= 0.0005f;
        playerhealthimage.fillAmount = playerCarControl.Static.health;
    }
    public void OnButtonClick(string ButtonName)
    {
        switch (ButtonName)
        {
            case "Pause":
                print("Pressed");
                // A timeScale of 0 halts deltaTime-driven movement and Invoke timers, including a
                // pending nitro shut-off, until Resume sets it back to 1.
                Time.timeScale = 0;
                HudMenu.SetActive(false);
                ResumeMenuParent.SetActive(true);
                SoundController.Static.bgSound.gameObject.SetActive(false);
                SoundController.Static.PlayClickSound();
                // ToggleMute runs once here and once in Resume, so the two cases must stay paired
                // to end in the same mute state.
                SoundController.Static.ToggleMute();
                break;
            case "Resume":
                Time.timeScale = 1;
                ResumeMenuParent.SetActive(false);
                HudMenu.SetActive(true);
                SoundController.Static.ToggleMute();
                SoundController.Static.bgSound.gameObject.SetActive(true);
                SoundController.Static.PlayClickSound();
                break;
            // A press while nitro is off schedules a disable 5 seconds later. A press while it is
            // already on changes nothing.
            case "N20":
                if(isN2o == false)
                {
                    // DisableN2oSpeed is scheduled even when the stock was empty and no boost
                    // started. In that case it only reapplies the normal values.
                    bootupN2OSpeed();
                    Invoke("DisableN2oSpeed", 5);
                }
                break;
            case "PlayAgain":
                SoundController.Static.PlayClickSound();
                Application.LoadLevel(Application.loadedLevelName);
                break;
            case "Home":
                ResumeMenuParent.SetActive(false);
                SoundController.Static.PlayClickSound();
                Application.LoadLevelAsync("MainMenu");
                break;
            case "Topleft":
                playerCarControl.Static.Bulletegenerateinposition1();
                carMuzzleFlash.Static.flashPositionfrontLeft();
                break;
            case "TopRight":
                playerCarControl.Static.Bulletegenerateinposition3();
                carMuzzleFlash.Static.flashPositionFrontRight();
                break;
            case "BottomLeft":
                playerCarControl.Static.Bulletegenerateinposition2();
                carMuzzleFlash.Static.flashPositionbackLeft();
                break;
            case "BottomRight ":
                playerCarControl.Static.Bulletegenerateinposition4();
                carMuzzleFlash.Static.flashPositionbackRight();
                break;
            case "FbLike":
                Application.OpenURL("https://www.facebook.com/examplestudio");
                SoundController.Static.PlayClickSound();
                break;
            case "TestEndScreen":
                lateActiveGameEndMenu();
                break;
        }
    }
    
    void bootupN2OSpeed()
    {
        // With no charges left the press changes nothing.
        if (inGameNitrousCount == 0)
        {
        }
        else
        {
            // The car runs at 1.5 times speed while boosted, and DisableN2oSpeed sets the
            // multiplier back to 1.0.
            playerCarControl.speedMultiplier = 1.5f;
            isN2o = true;
            inGameNitrousCount -= 1;
            SoundController.Static.Booster.volume = 1.0f;
            playerCarControl.Static.NitroAnimTrigger();
            carParticleController.Static.SwithchNitrousEffect(true);
            // The camera eases toward a field of view of 90. Reset at the end returns it to the
            // value the camera had when it started.
            CameraFieldOfViewChange.Static.SmoothChangeFov(90);
        }
    }
    void DisableN2oSpeed()
    {
        playerCarControl.speedMultiplier = 1.0f;
        isN2o = false;
        SoundController.Static.Booster.volume = 0.0f;
        carParticleController.Static.SwithchNitrousEffect(false);
        CameraFieldOfViewChange.Static.Reset();
    }
    public void GameEnd()
    {
        if (!doOnce)
        {
            doOnce = true;
            BestDistance();
            // Ends any running boost at once, before isgameOver stops the counters and
            // GameController's spawning.
            DisableN2oSpeed();
            GameController.Static.isgameOver = true;
            HudMenu.SetActive(false);
            SoundController.Static.bgSound.enabled = false;
            // The end menu appears 0.5 s later through lateActiveGameEndMenu. The TestEndScreen
            // button calls that method directly.
            Invoke("lateActiveGameEndMenu", 0.5f);
        }
    }
    public void lateActiveGameEndMenu()
    {
        GameEndMenuParent.SetActive(true);
    }
    void Multiplier_IngameCount()
    {
    }
    void NitrousCount()
    {
        nitrousCount_ForButtonMode.text = "" + inGameNitrousCount;
        nitrousCount_ForAccelarationMode.text = "" + inGameNitrousCount;
    }
    void Kills_IngameCount()
    {

        ZombiekillsText.text = "" + inGameKillsCount;

    }
    void Distance_IngameCount()
    {
        if (GameController.Static.isGameStarted)
        {
            // Distance is one metre per second of scaled play time, not the car's travel. After
            // 12.6 s the text reads "13 m".
            inGameDistance = Mathf.RoundToInt(distanceCount += Time.deltaTime * 1);
            distanceCountText.text = "" + inGameDistance + " m";
        }
        
    }
    void Cash_IngameCount()
    {
        cashCountText.text = "" + inGameCashCount;
    }
    void BestDistance()
    {
        // GetFloat returns 0 when nothing is saved, so a first run that ends at 40 m stores 40.
        if (PlayerPrefs.GetFloat("BestDistance") < inGameDistance)
        {
            ingamebestDistance = inGameDistance;
            PlayerPrefs.SetFloat("BestDistance", inGameDistance);
        }
        bestDistancecount.text = "" + PlayerPrefs.GetFloat("BestDistance", 0);
    }
}
