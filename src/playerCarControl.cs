using UnityEngine;

/// <summary>
/// Drives the player's car, fires its guns and ends the game when health runs out. Other scripts
/// reach it through Static, which is set in Awake.
/// </summary>
public class playerCarControl : MonoBehaviour {

    public static playerCarControl Static;
    // Nitro multiplies car speed by 1.5 while it lasts.
    public static float speedMultiplier = 1;
    public float speed = 10;
    // 1 is full. Attacking zombies drain it through Ace_IngameUiControl.DecreasePlayerHealth.
    public float health = 1;
    // The car's body, which attacking zombies ride on.
    public GameObject parent;
    public int leftslots;
    public int rightslots;
    public GameObject bullet;
    // Gun positions 1 front left, 2 back left, 3 front right and 4 back right.
    public Transform[] gunPositions;
    public Animator carAnim;

    void Awake()
    {
        Static = this;
    }
    void Update()
    {
        if (!GameController.Static.isGameStarted || GameController.Static.isgameOver) return;

        transform.Translate(Vector3.forward * speed * speedMultiplier * Time.deltaTime);
        if (health <= 0)
        {
            Ace_IngameUiControl.Static.GameEnd();
        }
    }
    public void Bulletegenerateinposition1()
    {
        Bulletegenerate(0, BulletController.BulletMove.left);
    }
    public void Bulletegenerateinposition2()
    {
        Bulletegenerate(1, BulletController.BulletMove.left);
    }
    public void Bulletegenerateinposition3()
    {
        Bulletegenerate(2, BulletController.BulletMove.right);
    }
    public void Bulletegenerateinposition4()
    {
        Bulletegenerate(3, BulletController.BulletMove.right);
    }
    void Bulletegenerate(int gun, BulletController.BulletMove side)
    {
        GameObject instance = Instantiate(bullet, gunPositions[gun].position, Quaternion.identity);
        instance.GetComponent<BulletController>().PresentMoveSide = side;
        // Bullets that hit nothing are gone after 2 seconds.
        Destroy(instance, 2);
    }
    public void NitroAnimTrigger()
    {
        carAnim.SetTrigger("Nitro");
    }
}
