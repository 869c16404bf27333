/*
 * Spawns road traffic and zombies ahead of the player car as it moves along +Z, from the time
 * onGameStart is called until isgameOver is set. Start finds the player car or creates it from the
 * saved vehicle index. It also starts a chain of 5-second Invokes that turns presentstate through
 * left, right and middle. Update spawns a car each 35 units of travel, or else a zombie each 25
 * units. Zombie side and kind follow the current state. SmartZombieController reads presentstate
 * and the per-side counters in its Start and lowers the counters when disabled.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    public GameObject[] Zombies;
    public GameObject[] car;
    public GameObject playerobject;
    public float LastPosition;
    public float finalposition;
    /// <summary>
    /// Assigned in OnEnable, so it is already set when the HUD and zombie scripts run their Start.
    /// </summary>
    public static GameController Static;
    public GameObject hitParticles;

    public  enum ZombieCreateStates { left,right,middle}
    public GameObject[] playerCars;
    public bool isgameOver;
    public GameObject[] NormalZombie;

    float startPlayerCarPositionZ;

    public ZombieCreateStates presentstate;
    /// <summary>
    /// Live side zombies on each side. Spawning caps each side at 2, and
    /// SmartZombieController.OnDisable lowers the count.
    /// </summary>
    public int numberofzombiesleft;
    public int numberofzombiesright;
    public bool isGameStarted = false;
    public GameObject explosionPrefab;
    private void OnEnable()
    {
        Static = this;
    }
    // Use this for initialization
    void Start()
    {
        playerobject = GameObject.FindGameObjectWithTag("Player");
        if (playerobject == null)
        {
            // When no object is tagged Player, this creates the car for the saved VehicleIndex.
            // The index must be within playerCars.
            playerobject = Instantiate(playerCars[PlayerPrefs.GetInt("VehicleIndex", 0)]);
        }
        startPlayerCarPositionZ = playerobject.transform.position.z;
        LastPosition = playerobject.transform.position.z;
        finalposition = playerobject.transform.position.z;
        CreateLeft();

    }

    public void onGameStart()
    {
        isGameStarted = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isGameStarted || isgameOver) return;

        // A car spawn takes the frame, and the zombie check is skipped. Starting at z 0: a zombie
        // spawns just past 25, a car just past 35, a zombie past 50 and a car past 70.
        if (playerobject.transform.position.z - LastPosition > 35f)
        {
            CreateCars();
            LastPosition = playerobject.transform.position.z;
        }
        else if (playerobject.transform.position.z - finalposition > 25f)
        {
            ZombieCreating();
            finalposition = playerobject.transform.position.z;
        }
    }

    void CreateCars()
    {
        // Each car appears on the centre line, 50 units ahead, and is removed after 15 seconds.
        GameObject instance = Instantiate(car[Random.Range(0, car.Length)], new Vector3(0, 0f, playerobject.transform.position.z + 50), Quaternion.identity);

        if (isgameOver)
        {
            return;
        }
        else
            Destroy(instance, 15);
    }

    void ZombieCreating()
    {
        switch (presentstate)
        {
            case ZombieCreateStates.left:
                // At the cap of two this step spawns nothing, but finalposition still advances.
                if (numberofzombiesleft < 2)
                {
                    // Left zombies appear at x -3.5, 40 units ahead. Right zombies appear at x
                    // 3.5, 30 ahead. Middle zombies appear 20 ahead.
                    Instantiate(Zombies[Random.Range(0, Zombies.Length)], new Vector3(-3.5f, -0.406f, playerobject.transform.position.z + 40), Quaternion.identity);
                    numberofzombiesleft++;
                }
                break;
            case ZombieCreateStates.right:
                if (numberofzombiesright < 2)
                {
                    Instantiate(Zombies[Random.Range(0, Zombies.Length)], new Vector3(3.5f, -0.406f, playerobject.transform.position.z + 30), Quaternion.identity);
                    numberofzombiesright++;
                }
                break;


            case ZombieCreateStates.middle:
                // Middle zombies get a random integer x, skip the per-side counters and are
                // removed after 15 seconds.
                GameObject instance3 = Instantiate(NormalZombie[Random.Range(0, NormalZombie.Length)], new Vector3(Random.Range(3, -3), -0.406f, playerobject.transform.position.z + 20), Quaternion.identity);
                if (isgameOver)
                {
                    return;
                } 
                else
                Destroy(instance3, 15);
                break;
        }
    }

    /// <summary>
    /// The three Create methods call each other through Invoke and switch the state every 5 seconds
    /// for the life of this object. A state change does not affect zombies already spawned.
    /// </summary>
    void CreateLeft()
    {
        presentstate = ZombieCreateStates.left;
        Invoke("CreateRight", 5);
    }
    void CreateRight()
    {
        presentstate = ZombieCreateStates.right;
        Invoke("Createmiddle", 5);
    }
    void Createmiddle()
    {
        presentstate = ZombieCreateStates.middle;
        Invoke("CreateLeft", 5);
    }
    public void CreateExplosion(Vector3 pos , Quaternion rot)
    {
        Instantiate(explosionPrefab,pos,rot);
    }
}
