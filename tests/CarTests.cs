/*
 * Plays the Game scene in steps. Play.Open loads it, and Play.Run performs clicks, keys and waits
 * and returns a text of what is on screen, which the assertions match. Where the text does not
 * show something, the tests read it from the static instances (playerCarControl.Static,
 * GameController.Static, CameraShake.Static), from Host.objects or from scripts found by Play.All.
 * Several tests set a field directly, such as health, the nitro count or a zombie's position, to
 * reach a situation quickly, then watch what follows over the next waits.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using State = SmartZombieController.ZombieStates;

// The car and the zombies, in the start's Game scene.
public class CarTests
{
    /// <summary>
    /// Picks the first zombie in the Attack state; the tests call it seven seconds into play, after
    /// a zombie has boarded the car. First throws when no zombie is attacking, which fails the
    /// test.
    /// </summary>
    static SmartZombieController Attacker() => Play.All<SmartZombieController>().First(z => z.PresentState == State.Attack);

    [Fact]
    public void HudCountsDistanceAndShowsCountersAndTheStoredBest()
    {
        Play.Open("Game");
        PlayerPrefs.SetFloat("BestDistance", 42);
        // After three seconds of driving the HUD shows 3 m. The best of 42, stored after the scene
        // opened, shows through PlayAgain and Start.
        Assert.Contains("Hud | Distance=3 m | Best=42 | Kills=0 | Cash=0 | Nitro=2 | Health=1", Play.Run("click PlayAgain", "click Start", "wait 3"));
    }

    [Theory]
    [InlineData(0, "Nitrous1", 3)]
    [InlineData(1, "Nitrous2", 4)]
    [InlineData(2, "Nitrous3", 5)]
    public void NitroChargesAreTheVehiclesBasePlusItsStoredCount(int vehicle, string stored, int charges)
    {
        // One stored charge gives 3, 4 and 5 charges for vehicles 0, 1 and 2, so each vehicle's
        // own base is one less: 2, 3 and 4. That fits the Nitro=2 of the default car in the first
        // test.
        Play.Open("Game", "VehicleIndex " + vehicle, stored + " 1");
        Assert.Contains("Nitro=" + charges, Play.Run("click Start"));
    }

    [Fact]
    public void PauseAndResumeByTheButtonsAndByEscape()
    {
        Play.Open("Game");
        Play.Run("click Start");
        Assert.Equal("Game | PauseMenu", Play.Run("click Pause", "wait 2"));
        // Pausing stops game time and mutes the booster. Escape then resumes with the HUD back,
        // and a second Escape pauses again, so the key toggles.
        Assert.True(Time.timeScale == 0 && SoundController.Static.Booster.mute);
        Assert.Contains("Hud | Distance=0 m", Play.Run("key Escape"));
        Assert.True(Time.timeScale == 1 && !SoundController.Static.Booster.mute);
        Assert.Equal("Game | PauseMenu", Play.Run("key Escape"));
        Assert.Contains("Health=1 | Music", Play.Run("click Resume"));
    }

    [Fact]
    public void NitroSpeedsTheCarWidensTheCameraAndStopsAfterFiveSeconds()
    {
        Play.Open("Game");
        Play.Run("click Start");
        Transform car = playerCarControl.Static.transform;
        // Three seconds into the nitro, one of the two charges is used, the booster and effect
        // show, and the field of view is wider than 89.
        string on = Play.Run("click N20", "wait 3");
        Assert.Contains("Nitro=1", on);
        Assert.Contains("Booster", on);
        Assert.Contains("NitroEffect", on);
        Assert.True(Camera.main.fieldOfView > 89);
        float z = car.position.z;
        Play.Run("wait 1");
        // Under nitro the car covers 15 units of z per second, checked to one decimal place.
        Assert.Equal(15, car.position.z - z, 1);
        // Eight seconds after the first click, with a second click in between, the effects are
        // gone, the multiplier is 1 and the field of view is below 61, so the nitro ran no longer
        // than its five seconds.
        string off = Play.Run("click N20", "wait 4");
        Assert.DoesNotContain("Booster", off);
        Assert.DoesNotContain("NitroEffect", off);
        Assert.Equal(1, playerCarControl.speedMultiplier);
        Assert.True(Camera.main.fieldOfView < 61);
        // Once it has ended, the one remaining charge starts it again.
        Assert.Contains("NitroEffect", Play.Run("click N20", "wait 2"));
    }

    [Fact]
    public void NitroWithNoChargesStartsNothing()
    {
        Play.Open("Game");
        Play.Run("click Start");
        // With the charge count forced to 0, the button starts no effect and leaves the speed
        // multiplier at 1.
        Ace_IngameUiControl.Static.inGameNitrousCount = 0;
        string screen = Play.Run("click N20");
        Assert.DoesNotContain("NitroEffect", screen);
        Assert.Equal(1, playerCarControl.speedMultiplier);
    }

    [Theory]
    [InlineData("Topleft", "FlashFrontLeft", 1, -1)]
    [InlineData("BottomLeft", "FlashBackLeft", -1, -1)]
    [InlineData("TopRight", "FlashFrontRight", 1, 1)]
    [InlineData("BottomRight", "FlashBackRight", -1, 1)]
    public void EachGunFiresABulletSidewaysWithItsFlash(string button, string flash, int front, int side)
    {
        Play.Open("Game");
        // A front gun fires from z = 1 and a back gun from z = -1. The bullet then moves 5 units a
        // second towards its side, to negative x on the left. The flash is off a second later and
        // the bullet is gone after two.
        Assert.Contains(flash, Play.Run("click " + button));
        Transform bullet = Play.Find("Bullet").transform;
        Assert.Equal(front, bullet.position.z);
        float x = bullet.position.x;
        Assert.DoesNotContain(flash, Play.Run("wait 1"));
        Assert.Equal(x + side * 5, bullet.position.x, 1);
        Play.Run("wait 1");
        Assert.Null(Play.Find("Bullet"));
    }

    [Fact]
    public void TheChosenCarDrivesAndTrafficAndZombiesAppearAhead()
    {
        Play.Open("Game", "VehicleIndex 1");
        Transform car = playerCarControl.Static.transform;
        Assert.Equal("PlayerCar1", car.name);
        Play.Run("click Start", "wait 4");
        // VehicleIndex 1 drives at 11 units a second: over the 4 s wait plus one more 1/60 s step
        // the car reaches z = 11 × 4.0167 ≈ 44.18.
        Assert.Equal(11 * (4 + 1 / 60f), car.position.z, 1);
        // By then exactly one traffic car and exactly one left-side zombie are ahead of the car.
        Assert.Single(Host.objects, o => o.name == "TrafficCar" && o.transform.position.z > car.position.z);
        Assert.Single(Play.All<SmartZombieController>(), z => z.isLeft && z.transform.position.z > car.position.z);
    }

    [Fact]
    public void ZombiesComeLeftRightAndMiddleInTurnAtMostTwoASide()
    {
        Play.Open("Game");
        Play.Run("click Start");
        // The left count is set to its limit of two. No zombie has come by 4.9 s, every zombie in
        // the next 5 s is on the right, with the right count reaching two, and a middle zombie
        // exists 5 s later.
        GameController.Static.numberofzombiesleft = 2;
        Play.Run("wait 4.9");
        Assert.Empty(Play.All<SmartZombieController>());
        Play.Run("wait 5");
        Assert.All(Play.All<SmartZombieController>(), z => Assert.True(z.isRight));
        Assert.Equal(2, GameController.Static.numberofzombiesright);
        Play.Run("wait 5");
        Assert.NotNull(Play.Find("MiddleZombie"));
    }

    [Fact]
    public void ASideZombieRidesAFreeSlotAndDrainsHealthUntilItIsGone()
    {
        Play.Open("Game", "gunindex 2");
        Play.Run("click Start", "wait 7");
        SmartZombieController zombie = Attacker();
        // The boarding zombie is parented to the object holding the player car, so it moves with
        // it, and its left slot is taken out of the free list.
        Assert.Same(playerCarControl.Static.parent.transform, zombie.transform.parent);
        Assert.DoesNotContain(zombie.zombiepositionLeft, ZombiestargetLeft.Avalabletargets);
        float health = playerCarControl.Static.health;
        Play.Run("wait 0.5");
        // Half a second of riding costs 30 × 0.0005 = 0.015 health, checked to four decimal
        // places.
        Assert.Equal(health - 30 * 0.0005f, playerCarControl.Static.health, 4);
        // Gun 2 kills with one shot, for one kill and 5 cash. Three seconds later both left slots
        // are free again and the left count is back to 0.
        Assert.Contains("Kills=1 | Cash=5", Play.Run("click Topleft", "wait 0.1"));
        Play.Run("wait 2.5");
        Assert.Equal(2, ZombiestargetLeft.Avalabletargets.Count);
        Assert.Equal(0, GameController.Static.numberofzombiesleft);
    }

    [Fact]
    public void AZombiePastTheCarsSideDoesNotJump()
    {
        Play.Open("Game");
        Play.Run("click Start", "wait 3");
        SmartZombieController zombie = Play.All<SmartZombieController>().Single();
        // The zombie is turned around and put 3 units to the car's right and 0.4 lower, and it
        // stays in the run state instead of jumping.
        zombie.transform.Rotate(0, 180, 0);
        zombie.transform.position = playerCarControl.Static.transform.position + new Vector3(3, -0.4f, 0);
        Play.Run("wait 0.5");
        Assert.Equal(State.run, zombie.PresentState);
    }

    [Theory]
    [InlineData(0, 4)]
    [InlineData(1, 2)]
    [InlineData(2, 1)]
    public void BulletsKillInTheGunsNumberOfHits(int gun, int hits)
    {
        Play.Open("Game", "gunindex " + gun);
        Play.Run("click Start", "wait 7");
        SmartZombieController zombie = Attacker();
        // The loop fires one shot fewer than the gun needs (gun 0 needs 4, gun 1 two, gun 2 one),
        // so the zombie still attacks. The next shot kills it, and the extra shot after it adds no
        // second kill.
        for (int i = 1; i < hits; i++) Play.Run("click Topleft");
        Assert.Equal(State.Attack, zombie.PresentState);
        Assert.Contains("Kills=1 | Cash=5", Play.Run("click Topleft", "click Topleft", "wait 0.1"));
        Assert.Equal(State.dead, zombie.PresentState);
        // The dead zombie is detached from the car, and driving over it 4 units ahead leaves the
        // count at one kill.
        Assert.Null(zombie.transform.parent);
        zombie.transform.position = playerCarControl.Static.transform.position + new Vector3(0, 0, 4);
        Assert.Contains("Kills=1 | Cash=5", Play.Run("wait 0.2"));
    }

    [Fact]
    public void TwoTrafficCarsKillARidingZombie()
    {
        Play.Open("Game");
        Play.Run("click Start", "wait 7");
        SmartZombieController zombie = Attacker();
        // With no shot fired, the riding zombie is still attacking three seconds on and is dead
        // two seconds after that.
        Play.Run("wait 3");
        Assert.Equal(State.Attack, zombie.PresentState);
        Play.Run("wait 2");
        Assert.Equal(State.dead, zombie.PresentState);
    }

    [Fact]
    public void UnderNitroASideZombieDiesOnContact()
    {
        Play.Open("Game");
        // Starting nitro five seconds in gives two kills and 30 cash within two seconds, and
        // leaves no zombie attacking.
        Assert.Contains("Kills=2 | Cash=30", Play.Run("click Start", "wait 5", "click N20", "wait 2"));
        Assert.DoesNotContain(Play.All<SmartZombieController>(), z => z.PresentState == State.Attack);
    }

    [Fact]
    public void TheCarsFrontRunsAZombieOver()
    {
        Play.Open("Game");
        Play.Run("click Start", "wait 3");
        SmartZombieController zombie = Play.All<SmartZombieController>().Single();
        // A zombie placed 4 units ahead is hit within 0.2 s: one kill, its object gone from
        // Host.objects and a DeadZombie object present.
        zombie.transform.position = playerCarControl.Static.transform.position + new Vector3(0, 0, 4);
        Assert.Contains("Kills=1 | Cash=5", Play.Run("wait 0.2"));
        Assert.DoesNotContain(zombie.gameObject, Host.objects);
        Assert.NotNull(Play.Find("DeadZombie"));
    }

    [Fact]
    public void HealthRunningOutEndsTheGameAndEscapeStartsAgain()
    {
        Play.Open("Game");
        Play.Run("click Start", "wait 3");
        // Forcing health to 0 ends the game within 0.3 s and stores the 3 m driven as the best
        // distance. The end menu shows 0.3 s later, and Escape starts a new game and clears the
        // game-over flag.
        playerCarControl.Static.health = 0;
        Assert.Equal("Game", Play.Run("wait 0.3"));
        Assert.True(GameController.Static.isgameOver);
        Assert.Equal(3, PlayerPrefs.GetFloat("BestDistance"));
        Assert.Equal("Game | GameEndMenu", Play.Run("wait 0.3"));
        Assert.Equal("Game | Music", Play.Run("key Escape"));
        Assert.False(GameController.Static.isgameOver);
    }

    [Theory]
    [InlineData("PlayAgain", "Game | Music")]
    [InlineData("Home", "MainMenu | MainPanel | Bike1 |")]
    public void TheEndMenuPlaysAgainOrGoesHome(string button, string screen)
    {
        Play.Open("Game");
        // TestEndScreen brings up the end menu at once. PlayAgain restarts the Game scene and Home
        // loads the main menu.
        Play.Run("click Start", "click TestEndScreen");
        Assert.StartsWith(screen, Play.Run("click " + button));
    }

    [Fact]
    public void FbLikeOpensThePage()
    {
        Play.Open("Game");
        // Console output goes to a StringWriter around the click and is put back before the check,
        // so the page opening is seen as the line the click writes.
        TextWriter console = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        Play.Run("click FbLike");
        System.Console.SetOut(console);
        Assert.Contains("open https://www.facebook.com/examplestudio", output.ToString());
    }

    [Fact]
    public void CameraShakeJittersThenComesToRest()
    {
        Play.Open("Game");
        Transform cam = Camera.main.transform;
        Vector3 rest = cam.localPosition;
        // A shake of 0.5 moves the camera off its rest position within 0.1 s, and by 0.6 s the
        // camera is back exactly at rest.
        CameraShake.Static.shake = 0.5f;
        Play.Run("wait 0.1");
        Assert.NotEqual(rest, cam.localPosition);
        Play.Run("wait 0.5");
        Assert.Equal(rest, cam.localPosition);
    }

    [Fact]
    public void AntialiasingIsOffOnTheMainCamera()
    {
        Play.Open("Game");
        // The main camera's antialiasing effect exists but is disabled.
        Assert.False(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled);
    }

    [Fact]
    public void CreateExplosionPutsOneThere()
    {
        Play.Open("Game");
        GameController.Static.CreateExplosion(new Vector3(1, 2, 3), Quaternion.identity);
        // Equals on Vector3 compares all three fields exactly, so the explosion must sit exactly
        // at (1, 2, 3).
        Assert.Contains(Host.objects, o => o.name == "Explosion" && o.transform.position.Equals(new Vector3(1, 2, 3)));
    }
}
