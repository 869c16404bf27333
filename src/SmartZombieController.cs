/*
 * Runs one zombie as a state machine and scores its death. Start reads GameController.presentstate
 * to make it a left, right or middle zombie. Side zombies turn to face the road and claim a random
 * free car slot from the shared ZombiestargetLeft or ZombiestargetRight list, and middle zombies
 * become kinematic triggers. Update walks, then runs, then jumps toward the claimed slot once a
 * forward ray hits the player from the correct side. At the slot it attacks, riding the car and
 * draining player health each frame, unless nitro is on, which kills it. Bullets, damaging cars
 * and the car trigger lower its health bar and add kills and cash to the HUD. OnDisable returns
 * the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmartZombieController : MonoBehaviour
{
    /// <summary>
    /// Jump speed toward the slot in units per second. Attack sets it to 0.
    /// </summary>
    public float speed;

    /// <summary>
    /// Walking speed. Running uses five times this value.
    /// </summary>
    public float moveSpeed;


    public GameObject zombiepositionLeft;
    public GameObject zombiepositionRight;
    Transform thistrans;
    Rigidbody rigidbody;
    public Animator ZombieAnim;
    Collider collider;
    /// <summary>
    /// Side chosen in Start. OnDisable uses it to return the slot and free the side counter, and a
    /// slot trigger counts only when its tag matches this side.
    /// </summary>
    public  bool isRight;
    public bool isLeft;
    public bool middle;
    /// <summary>
    /// Set to 4, 2 or 1 by gun index and lowered once per bullet. Death is decided by the health
    /// bar's fill instead.
    /// </summary>
    int zombiehealth;
    public Transform PlayerTransform;
    public  enum  ZombieStates{walk , jumpToCar , Attack , dead, none , run }
    public GameObject bloodEffect;
    [SerializeField]
    private GameObject health;
    [SerializeField]
    private Image healthimage;
    public ZombieStates PresentState;
    public GameObject DeadZombie;
    int danagecarhit = 2;
    /// <summary>
    /// Latches the first slot contact, so the snap to the slot and the switch to Attack happen
    /// once.
    /// </summary>
    bool isOnce = false;
    float distance;
    // Use this for initialization
    void Start()
    {
        thistrans = transform;
        rigidbody = GetComponent<Rigidbody>();
        collider = GetComponent<Collider>();
        PlayerTransform = GameController.Static.playerobject.transform;
    
        if(GameController.Static.presentstate == GameController.ZombieCreateStates.left)
        {
            thistrans.Rotate(0, 90, 0);
            isLeft = true;
            // The spawner raises numberofzombiesleft right after Instantiate, before this Start
            // runs, so a fresh left zombie sees at least 1. The slot list needs at least one free
            // entry.
            if (GameController.Static.numberofzombiesleft != 0)
            {
                if (isLeft)
                {
                    int random = Random.Range(0, ZombiestargetLeft.Avalabletargets.Count);
                    zombiepositionLeft = ZombiestargetLeft.Avalabletargets[random];
                    // Removing the slot keeps two zombies from claiming the same one. OnDisable
                    // adds it back.
                    ZombiestargetLeft.Avalabletargets.RemoveAt(random);
                }
            }
            else
            {
                return;
            }
            
        }
        else if (GameController.Static.presentstate == GameController.ZombieCreateStates.right)
        {
            thistrans.Rotate(0, -90, 0);
            isRight = true;
            if (GameController.Static.numberofzombiesright != 0)
            {
                if (isRight)
                {
                    int random = Random.Range(0, ZombiestargetRight.Avalabletargets.Count);
                    zombiepositionRight = ZombiestargetRight.Avalabletargets[random];
                    ZombiestargetRight.Avalabletargets.RemoveAt(random);
                }  
            }
            else
            {
                return;
            }
                     
        }
        else if (GameController.Static.presentstate == GameController.ZombieCreateStates.middle)
        {
            thistrans.Rotate(0, -90, 0);
            // Kinematic so physics does not push it, and a trigger so only trigger events reach
            // it.
            rigidbody.isKinematic = true;
            collider.isTrigger = true;

        }

        // Stronger guns need fewer hits: index 0 gives 4, index 1 gives 2 and index 2 gives 1.
        // These match the bullet cuts to the bar of 0.25, 0.5 and 1.
        if (PlayerPrefs.GetInt("gunindex", 0) == 0)
        {
            zombiehealth = 4;
        }
        else if (PlayerPrefs.GetInt("gunindex", 0) == 1)
        {
            zombiehealth = 2;
        }
        else if (PlayerPrefs.GetInt("gunindex", 0) == 2)
        {
            zombiehealth = 1;
        }
           
    }
    /// <summary>
    /// Unity also calls this on destroy, so a side zombie returns its slot and lowers its side's
    /// count by one. The car's slot flag for that side is cleared whichever zombie held it.
    /// </summary>
    private void OnDisable()
    {
        if (isLeft)
        {
            ZombiestargetLeft.Avalabletargets.Add(zombiepositionLeft);
            GameController.Static.numberofzombiesleft--;
            playerCarControl.Static.leftslots = 0;
        }
        else if (isRight)
        {
            ZombiestargetRight.Avalabletargets.Add(zombiepositionRight);
            GameController.Static.numberofzombiesright--;
            playerCarControl.Static.rightslots = 0;
        }
    }
    // Update is called once per frame
    void Update()
    {

        switch (PresentState)
        {
            case ZombieStates.walk:
                ZombieAnim.SetBool("Walk", true);
                transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
                distance = Vector3.Distance(thistrans.position, PlayerTransform.position);
                health.SetActive(false);
                // Within 20 units of the player it switches to run.
                if (distance < 20)
                {
                    PresentState = ZombieStates.run;

                }
                break;
            case ZombieStates.run:
                ZombieAnim.SetBool("Run", true);
                ZombieAnim.SetBool("Walk", false);
                transform.Translate(Vector3.forward * moveSpeed *5 * Time.deltaTime);
                distance = Vector3.Distance(thistrans.position, PlayerTransform.position);
                // Within 12 units, a 100-unit forward ray must hit a collider whose tag contains
                // Player.
                if (distance < 12)
                {
                    RaycastHit hit;
                    Vector3 fwd = transform.TransformDirection(Vector3.forward);
                    if (Physics.Raycast(transform.position, fwd, out hit, 100))
                    {
                        Debug.DrawRay(transform.position, fwd);
                        if (hit.collider.tag.Contains("Player"))
                        {
                            // A left zombie jumps only while its x is at or below the car's, and a
                            // right zombie only while its x is at or above it. Otherwise break
                            // ends this frame's switch, and the check runs again next frame.
                            if(isLeft)
                            {
                                if(thistrans.position.x > PlayerTransform.position.x)
                                {
                                    break;
                                }
                            }
                            if(isRight)
                            {
                                if (thistrans.position.x < PlayerTransform.position.x)
                                {
                                    break;
                                }
                            }                         
                            PresentState = ZombieStates.jumpToCar;
                            ZombieAnim.SetBool("Run", true);
                            ZombieAnim.SetBool("Walk", false);
                        }

                    }
                }
                health.SetActive(false);
                break;
            case ZombieStates.jumpToCar:
                ZombieAnim.SetBool("Run", false);
                ZombieAnim.SetBool("Walk", false);
                // A trigger collider does not collide physically, so the zombie passes into the
                // car's space while moving straight to the slot.
                collider.isTrigger = true;
                if (isRight)
                {
                    // The jump ends only when OnTriggerEnter meets the slot trigger. Nothing here
                    // checks for arrival.
                    thistrans.position = Vector3.MoveTowards(thistrans.position, zombiepositionRight.transform.position, Time.deltaTime * speed);
                }
                else if (isLeft)
                {
                    thistrans.position = Vector3.MoveTowards(thistrans.position, zombiepositionLeft.transform.position, Time.deltaTime * speed);
                }
                health.SetActive(false);

                break;
            // Runs every frame. The zombie is parented to the car so it rides along, the side's
            // slot flag is set, its health bar shows and player health drops by one step.
            case ZombieStates.Attack:
                rigidbody.isKinematic = true;
                speed = 0;
                ZombieAnim.SetBool("Attack", true);
                ZombieAnim.SetBool("Walk", false);
                thistrans.parent = playerCarControl.Static.parent.transform;
                if (isLeft)
                {
                    if (thistrans.parent == playerCarControl.Static.parent.transform)
                        playerCarControl.Static.leftslots = 1;
                }
                else if (isRight)
                {
                    if (thistrans.parent == playerCarControl.Static.parent.transform)
                        playerCarControl.Static.rightslots = 1;
                }
                collider.isTrigger = true;
                health.SetActive(true);
                Ace_IngameUiControl.Static.DecreasePlayerHealth();
                break;
            case ZombieStates.dead:
                ZombieAnim.SetBool("death", true);
                break;
        }


    }
    /// <summary>
    /// Destroyed as soon as no camera renders it, which also runs OnDisable and returns its slot.
    /// </summary>
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider Hit)
    {
        if (Hit.tag == null)
        {
            print("no tag obj is " + Hit.name);
        }
        // Slot contact acts only for a living zombie on the matching side, on its first contact.
        // With nitro on it dies, adding a kill and 15 cash. Without nitro it snaps to the slot and
        // starts Attack.
        if (Hit.tag == "ZombiePositionLeft" && PresentState != ZombieStates.dead && isOnce == false && isLeft)
        {
            if (Ace_IngameUiControl.Static.isN2o == true)
            {
                PresentState = ZombieStates.dead;
                Destroy(gameObject, 2.5f);
                Ace_IngameUiControl.Static.inGameKillsCount++;
                Ace_IngameUiControl.Static.inGameCashCount += 15;
            }

            else if (Ace_IngameUiControl.Static.isN2o == false)
            {
                rigidbody.isKinematic = true;
                isOnce = true;
                PresentState = ZombieStates.Attack;
                thistrans.position = new Vector3(Hit.gameObject.transform.position.x, Hit.gameObject.transform.position.y, Hit.gameObject.transform.position.z);
                SoundController.Static.playSoundFromName("ZomieHit");
            }
        }
        else if (Hit.tag == "ZombiePositionRight" && PresentState != ZombieStates.dead && isOnce == false && isRight)
        {
            if (Ace_IngameUiControl.Static.isN2o == true)
            {
                PresentState = ZombieStates.dead;
                Destroy(gameObject, 2.5f);
                Ace_IngameUiControl.Static.inGameKillsCount++;
                Ace_IngameUiControl.Static.inGameCashCount += 15;
            }
            else if (Ace_IngameUiControl.Static.isN2o == false)
            {
                rigidbody.isKinematic = true;
                isOnce = true;
                PresentState = ZombieStates.Attack;
                thistrans.position = new Vector3(Hit.gameObject.transform.position.x, Hit.gameObject.transform.position.y, Hit.gameObject.transform.position.z);
                SoundController.Static.playSoundFromName("ZomieHit");
            }
        }


        // A damaging car removes half the bar per hit. fillAmount stops at 0, so two hits empty a
        // full bar. That death adds a kill and 15 cash, and also takes one drain step from the
        // player.
        if (Hit.tag.Contains("Damagecars"))
        {
            SoundController.Static.playSoundFromName("ZomieHit");
            SoundController.Static.playSoundFromName("ZomieRoar");
            danagecarhit--;
            healthimage.fillAmount -= 0.5f;
            if (healthimage.fillAmount == 0 && PresentState != ZombieStates.dead)
            {
                PresentState = ZombieStates.dead;
                Destroy(gameObject, 2.5f);
                Ace_IngameUiControl.Static.inGameKillsCount++;
                Ace_IngameUiControl.Static.inGameCashCount += 15;
                transform.parent = null;
                // Both slot flags are cleared, not only this zombie's side.
                playerCarControl.Static.leftslots = 0;
                playerCarControl.Static.rightslots = 0;
                Ace_IngameUiControl.Static.DecreasePlayerHealth();
            }
        }
        // A bullet cuts the bar by 0.25, 0.5 or 1 depending on gun index, so gun 0 kills on the
        // fourth hit from full. That death adds a kill and 5 cash and raises player health by a
        // tiny amount.
        if (Hit.tag.Contains("Bullets"))
        {
            SoundController.Static.playSoundFromName("ZomieRoar2");
            zombiehealth--;
            GameObject blood = Instantiate(bloodEffect, Hit.transform.position, Hit.transform.rotation);
            Destroy(blood, 0.06f);
            if (PlayerPrefs.GetInt("gunindex", 0) == 0)
            {
                healthimage.fillAmount -= 0.25f;
            }
            else if (PlayerPrefs.GetInt("gunindex", 0) == 1)
            {
                healthimage.fillAmount -= 0.5f;
            }
            else if (PlayerPrefs.GetInt("gunindex", 0) == 2)
            {
                healthimage.fillAmount -= 1;
            }
            if (healthimage.fillAmount <= 0 && PresentState != ZombieStates.dead)
            {
                PresentState = ZombieStates.dead;
                Destroy(gameObject, 2.5f);
                Ace_IngameUiControl.Static.inGameKillsCount++;
                Ace_IngameUiControl.Static.inGameCashCount += 5;
                transform.parent = null;
                playerCarControl.Static.leftslots = 0;
                playerCarControl.Static.rightslots = 0;
                Ace_IngameUiControl.Static.playerhealthimage.fillAmount += 0.00005f;
            }
        }
        else if (Hit.name.Contains("carTrigger") && PresentState != ZombieStates.dead)
        {
            collider.isTrigger = true;
            // Destroy takes effect at the end of the frame, so the lines after it still run.
            Destroy(gameObject);
            SoundController.Static.playSoundFromName("ZomieRoar");
            Ace_IngameUiControl.Static.inGameKillsCount++;
            Ace_IngameUiControl.Static.inGameCashCount += 5;
            GameObject instancepart = Instantiate(DeadZombie, Hit.gameObject.transform.position, Hit.gameObject.transform.rotation);
            Destroy(instancepart,1.1f);
        }


    }
}
