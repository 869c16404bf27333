/*
 * Plays the MainMenu scene and the bike scenes Endless and Fiting through Play.Open and Play.Run,
 * matching the screen text each call returns. Where the screen does not show it, the tests check
 * stored preferences, Time.timeScale, Host.quit or scripts found by Play.All. The bike tests often
 * force a timer or a preference to reach a later moment quickly, such as a low countdown, the
 * game-over flag or enemy damage.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The menus, in the start's MainMenu scene.
public class MenuTests
{
    [Fact]
    public void BackStepsTheMenusBackAndEscapeQuitsOnceTheBackButtonIsHidden()
    {
        Play.Open("MainMenu");
        // Two clicks on Play go through the garage to the level list. Escape steps back to the
        // garage as Back does, and Back then returns to the main panel. Quit comes only from
        // Escape on that panel, where the back button is hidden.
        Assert.StartsWith("MainMenu | Levels | BackButton |", Play.Run("click Play", "click Play"));
        Assert.StartsWith("MainMenu | Garage | BackButton |", Play.Run("key Escape"));
        Assert.StartsWith("MainMenu | MainPanel | Bike1 |", Play.Run("click Back"));
        Assert.False(Host.quit);
        Play.Run("key Escape");
        Assert.True(Host.quit);
    }

    [Fact]
    public void OneBackAppliesEveryPairInOrder()
    {
        Play.Open("MainMenu");
        Play.Run("click Play", "click Play");
        BackButtonHandler back = Play.All<BackButtonHandler>().Single();
        // Reversing the back button's list of menu pairs still lands on the main panel from the
        // level list.
        back.MenusCombinations = back.MenusCombinations.Reverse().ToArray();
        Assert.StartsWith("MainMenu | MainPanel | Bike1 |", Play.Run("click Back"));
    }

    [Fact]
    public void ArrowKeysShowOneBikeAtATimeAndWrap()
    {
        Play.Open("MainMenu");
        // There are three bikes: right goes from 1 to 2, two more rights wrap through 3 to 1, and
        // left from 1 wraps to 3.
        Assert.Contains("MainPanel | Bike2 | turn", Play.Run("key RightArrow"));
        Assert.Contains("MainPanel | Bike1 | turn", Play.Run("key RightArrow", "key RightArrow"));
        Assert.Contains("MainPanel | Bike3 | turn", Play.Run("key LeftArrow"));
    }

    [Fact]
    public void AFingerDragTurnsTheShowroomAndOtherwiseItSpins()
    {
        Play.Open("MainMenu");
        // A drag of 4 sets the turn to -7. With no finger down the showroom spins 30 a second,
        // reaching 23 one second later.
        Assert.EndsWith("turn=-7", Play.Run("drag 4"));
        Assert.EndsWith("turn=23", Play.Run("wait 1"));
    }
}

// The bike, in the start's Endless and Fiting scenes.
public class BikeTests
{
    [Fact]
    public void CountdownGainsTwelveSecondsAtACheckpointTicksFromFiveAndFailsAtZero()
    {
        // The countdown shows 29 on opening. Moving the bike 100 units ahead hits a checkpoint,
        // and two seconds later it shows 39, which is 29 + 12 - 2.
        Assert.Contains("Timer=29 |", Play.Open("Endless"));
        Assert.Contains("CheckpointSound | Amazing |", Play.Run("move Bike 0 0 100"));
        Assert.Contains("Timer=39 | Power", Play.Run("wait 2"));
        // With the timer set to 6.5, nothing ticks at 6.4, but at 5.9 it ticks and shows 5. Five
        // seconds later it shows 0, the mission fails and time stops.
        Play.All<Starting_Poistion>().Single().timer = 6.5f;
        Assert.DoesNotContain("Ticking", Play.Run("wait 0.1"));
        Assert.Contains("Timer=5 | Ticking |", Play.Run("wait 0.5"));
        string fail = Play.Run("wait 5");
        Assert.Contains("Timer=0 | MissionFail | Power", fail);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ReadyGoThenFourStagesSpeedUpAndTheGameOverSoundPlays()
    {
        Assert.Contains("Power=100 | Ready | Stage1", Play.Open("Endless"));
        // A timer of 1000 keeps the countdown from failing through the long waits. Go replaces
        // Ready after 1 s and clears 1.5 s later. Stage 2 comes after 146.5 s of waits at time
        // scale 1.4, stage 3 after 113 more and stage 4 after 97 more at 1.8, each adding a
        // particle set.
        Play.All<Starting_Poistion>().Single().timer = 1000;
        Assert.Contains("Power=100 | Go | Stage1", Play.Run("wait 1"));
        Assert.Contains("Power=100 | Stage1", Play.Run("wait 1.5"));
        Assert.Contains("Power=100 | Stage2 | Particles1", Play.Run("wait 144"));
        Assert.Equal(1.4f, Time.timeScale);
        Assert.Contains("Power=100 | Stage3 | Particles1 | Particles2", Play.Run("wait 113"));
        Assert.Contains("Power=100 | Stage4 | Particles1 | Particles2 | Particles3", Play.Run("wait 97"));
        Assert.Equal(1.8f, Time.timeScale);
        // Setting g_over to 1 plays the game-over sound within 0.1 s.
        PlayerPrefs.SetInt("g_over", 1);
        Assert.Contains("GameOverSound | Power=100", Play.Run("wait 0.1"));
    }

    [Fact]
    public void WithTheRoadSwitchSetAnEnemyBikerComesTenSecondsIn()
    {
        Play.Open("Endless", "Switches 1");
        // With Switches at 1, the enemy biker is absent at 8.2 s and present by 8.5 s, and the
        // switch is reset to 0.
        Assert.DoesNotContain("EnemyBiker", Play.Run("wait 8.2"));
        Assert.Contains("EnemyBiker", Play.Run("wait 0.3"));
        Assert.Equal(0, PlayerPrefs.GetInt("Switches"));
    }

    [Fact]
    public void NoEnemyComesWithoutTheSwitchOrWhileOneIsOnTheRoad()
    {
        Play.Open("Endless");
        Assert.DoesNotContain("EnemyBiker", Play.Run("wait 9"));
        Play.Open("Endless", "Switches 1");
        // Without the switch no enemy comes in 9 s. With the switch on and a biker already made
        // from Right_Enemy_Spawn's Bikers, 9 s bring no second one and the switch stays 1.
        Object.Instantiate(Play.All<Right_Enemy_Spawn>().Single().Bikers);
        Play.Run("wait 9");
        Assert.Single(Play.All<move_to_player>());
        Assert.Equal(1, PlayerPrefs.GetInt("Switches"));
    }

    [Fact]
    public void TheEnemyDrainsTenPowerASecondWithTheDamageTextUntilGameOver()
    {
        Play.Open("Endless", "Switches 1");
        // The first hit has taken 10 power by 8.5 s, and a Run with no steps still shows
        // DamageText=-10. The text is gone 0.5 s later, and the next hit has landed by 9.3 s.
        // About 7 s further on, power reaches 0, the game-over sound plays and g_over is stored as
        // 1.
        Assert.Contains("Power=90 |", Play.Run("wait 8.5"));
        Assert.Contains("DamageText=-10", Play.Run());
        Assert.DoesNotContain("DamageText", Play.Run("wait 0.5"));
        Assert.Contains("Power=80 |", Play.Run("wait 0.3"));
        Assert.Contains("GameOverSound | Power=0 |", Play.Run("wait 6.9"));
        Assert.Equal(1, PlayerPrefs.GetInt("g_over"));
    }

    [Fact]
    public void TheFifthHitCrashesTheEnemyAndItGoes()
    {
        Play.Open("Endless", "Switches 1");
        Play.Run("wait 8.5");
        // Four hits, each setting E_Damge to 2 and then waiting 0.2 s, leave the enemy on the road
        // 2.5 s later. A fifth hit removes it within 2.5 s, by which time power is down to 50.
        for (int i = 0; i < 4; i++) Play.Run("pref E_Damge 2", "wait 0.2");
        Assert.Contains("EnemyBiker", Play.Run("wait 2.5"));
        string gone = Play.Run("pref E_Damge 2", "wait 2.5");
        Assert.DoesNotContain("EnemyBiker", gone);
        Assert.Contains("Power=50 |", gone);
    }

    [Fact]
    public void PauseAsksForAnAdAndResumeGoesOn()
    {
        Play.Open("Endless");
        // Pause shows its panel, stops time and brings up an AdsManager object. Resume hides the
        // panel and restores time scale 1.
        Assert.Contains("PausePanel", Play.Run("click Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Play.Find("AdsManager"));
        Assert.DoesNotContain("PausePanel", Play.Run("click Resume"));
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("MainMenu", "MainMenu")]
    [InlineData("Retry", "Endless")]
    [InlineData("Endless", "Endless")]
    [InlineData("Obstacles", "Fiting")]
    public void ThePausePanelsButtonsLoadTheirScenes(string button, string scene)
    {
        Play.Open("Fiting");
        // From the Fiting scene's pause panel, MainMenu and Obstacles load their own scenes, while
        // Retry and Endless both load Endless.
        Assert.StartsWith(scene + " |", Play.Run("click Pause", "click " + button));
    }

    [Fact]
    public void TheRidersLeftHandFollowsItsTargetByTheAnimatorsWeight()
    {
        Play.Open("Fiting");
        Animator rider = Play.Find("Rider").GetComponent<Animator>();
        // With LHandWeight at 0.3 and the handlebar moved to (1, 2, 3), the rider's left-hand IK
        // goal sits at that point with weight 0.3.
        rider.SetFloat("LHandWeight", 0.3f);
        Play.Run("move Handlebar 1 2 3");
        Assert.Equal(new Vector3(1, 2, 3), rider.GetIKPosition(AvatarIKGoal.LeftHand));
        Assert.Equal(0.3f, rider.GetIKPositionWeight(AvatarIKGoal.LeftHand));
    }
}
