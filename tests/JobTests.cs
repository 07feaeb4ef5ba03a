// One test for each thing the game lets a player do, then the rules that they rest on: typed lines
// through the example's scenes, as a player plays them, and what the screen shows or the scripts hold afterwards.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test drives the same static engine and host, so the assembly attribute turns off parallel
/// runs.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this resets the shared static state before
    /// every test. PlayerPrefs are cleared so a saved sensitivity does not carry over. Start then
    /// reloads the menu.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Time.time = 0f;
        PauseMenu.GameIsPaused = false;
        Engine.quit = false;
        Host.Start();
    }

    /// <summary>
    /// Host.Play prints no status lines, so the returned text holds only what scripts and caught
    /// errors printed.
    /// </summary>
    static string Play(params string[] lines) => Printed(() =>
    {
        foreach (string line in lines)
        {
            Host.Play(line);
        }
    });

    static string Printed(Action run)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        run();
        Console.SetOut(console);
        return log.ToString();
    }

    static string Screen => Host.Status();
    /// <summary>
    /// First throws when the name is absent. Inactive objects are found too.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();
    static Vector3 Player => Find("Player").transform.position;
    static PlayerHealthbar Health => Get<PlayerHealthbar>("Player");

    [Fact]
    public void MainMenuPlaysTheNextSceneAndQuits()
    {
        // The quit click prints a message containing "Kilép" and sets Engine.quit, which is reset
        // so later lines still play.
        Assert.Contains("Kilép", Play("click Quit"));
        Assert.True(Engine.quit);
        Engine.quit = false;
        // The empty line plays one more frame so that the pending level load takes effect.
        Play("click Play", "");
        Assert.StartsWith("Level", Screen);
        Assert.False(Cursor.visible);
        // From the start, a line that it cannot play leaves it reading on.
        Console.SetIn(new StringReader("slider x\nclick Play\nMouseX=45\nE\n\nslider 2\nclick Menu\n\n"));
        Assert.Contains("Sequence contains no elements", Printed(Host.Main));
        Assert.StartsWith("Menu", Screen);
    }

    [Fact]
    public void SavedSensitivityReachesTheLevelAndTheMenuSlider()
    {
        Play("click Play", "");
        // With no saved value, the sensitivity is 1.
        Assert.Equal(1f, Get<MouseLook>("Main Camera").mouseSensitivity);
        Host.Start();
        Play("slider 3", "click Save");
        Host.Start();
        Assert.Contains("Sensitivity 3 ", Screen);
        // A sensitivity of 3 times MouseX 10 gives yaw 30. After a pause and resume, the same move
        // adds 30 more, so resuming keeps the saved value.
        Play("click Play", "MouseX=10");
        Assert.Contains("yaw 30 ", Screen);
        Play("Escape", "click Resume", "MouseX=10");
        Assert.Contains("yaw 60 ", Screen);
    }

    [Fact]
    public void MouseTurnsTheBodyAndTiltsTheCameraWithinNinetyDegrees()
    {
        Play("click Play", "MouseX=90 MouseY=30");
        Assert.Contains("yaw 90 pitch 30 ", Screen);
        // The pitch of 30 plus 200 is held at 90.
        Play("MouseY=200");
        Assert.Contains("yaw 90 pitch 90 ", Screen);
    }

    [Fact]
    public void PlayerWalksJumpsAndCrouches()
    {
        // MouseX=90 faces +x. One frame of W moves 1.2 m along x, and one frame of D moves 1.2 m
        // along -z, to the right. The height stays 1.
        Play("click Play", "MouseX=90", "W", "D");
        Assert.Equal(new Vector3(1.2f, 1, -1.2f).ToString(), Player.ToString());
        Play("Space", "3*");
        Assert.True(Player.y > 3);
        // After 16 more frames the player has landed. The controller stops it at the ground's top
        // 0 plus half its height 2, so y is 1.
        Play("Space", "", "Space", "16*");
        Assert.Equal(1f, Player.y, 3);
        // Crouching sets the height to reducedHegiht, 1. After release it grows to 1.5 in one
        // frame and to 1.9 after five more.
        Play("LeftControl");
        Assert.Contains("height 1 ", Screen);
        Play("");
        Assert.Contains("height 1.5 ", Screen);
        Play("5*");
        Assert.Contains("height 1.9 ", Screen);
    }

    [Fact]
    public void ShotDamagesPushesAndLeavesAnImpactForTwoSeconds()
    {
        // One shot takes Boss1 from 50 to 40 and the magazine from 10 to 9, and pushes the boss
        // along +z.
        Play("click Play", "Mouse0", "");
        Assert.Contains("Boss1 40 ", Screen);
        Assert.Contains("Ammo \"9 /\"", Screen);
        Assert.True(Get<Rigidbody>("Boss1").velocity.z > 0);
        Assert.NotNull(Get<ParticleSystem>("ImpactEffect(Clone)"));
        Play("wait 2");
        Assert.DoesNotContain(Engine.objects, o => o.name == "ImpactEffect(Clone)");
    }

    [Fact]
    public void ReloadTakesWhatTheReserveHasThenTheGunRunsOut()
    {
        // MouseY=90 looks straight up, so the shots hit nothing. Three shots and R start a reload
        // that hides the arm and sets Fegyver's Reloading bool.
        Play("click Play", "MouseY=90", "3* Mouse0", "R");
        Assert.Contains("Arm hidden | Fegyver Reloading", Screen);
        Play("wait 2");
        // The reload fills 10 from 7 by taking 3 of the reserve's 10, leaving 7.
        Assert.Contains("Ammo \"10 /\" | Reserve \"7\"", Screen);
        Play("10* Mouse0", "wait 2");
        // Ten more shots empty the magazine; after the wait only the 7 left in reserve are loaded,
        // leaving 0.
        Assert.Contains("Ammo \"7 /\" | Reserve \"0\"", Screen);
        Play("10* Mouse0");
        Assert.Contains("Ammo \"0 /\" | Reserve \"0\" | OutOfAmmo \"Kifogytál a lőszerből!\"", Screen);
    }

    [Fact]
    public void NumberKeysSelectWeaponsAndTheThirdOnlyAfterTheFirstBoss()
    {
        Play("click Play", "Alpha2");
        Assert.Contains("weapon Fegyver2 ", Screen);
        // Alpha3 does nothing yet. The shots and the wait that follow kill the first boss, after
        // which it works.
        Play("Alpha3");
        Assert.Contains("weapon Fegyver2 ", Screen);
        Play("5* Mouse0", "wait 2", "Alpha3");
        Assert.Contains("weapon Fegyver3 ", Screen);
        Play("Alpha1");
        Assert.Contains("weapon Fegyver ", Screen);
        Assert.False(Get<gun>("Fegyver2").gameObject.activeSelf || Get<gun>("Fegyver3").gameObject.activeSelf);
    }

    [Fact]
    public void BossesDieAndTheFirstShowsTheNewWeaponForEightSeconds()
    {
        // Four shots of 10 leave 10 of Boss1's 50; the fifth kills it and removes it from the
        // screen.
        Play("click Play", "4* Mouse0");
        Assert.Contains("Boss1 10 ", Screen);
        Play("Mouse0");
        Assert.DoesNotContain("Boss1", Screen);
        Assert.True(Get<Target>("Boss1").seged);
        Assert.Contains("BossMessage \"Nyomjon 3-ast az új fegyver kiválasztásához!\"", Screen);
        // The message lasts 8 s; one more frame passes before it is checked.
        Play("wait 8", "");
        Assert.DoesNotContain("BossMessage", Screen);
        // MouseX=-45 faces Boss2 at (-6,1,6).
        Play("MouseX=-45", "5* Mouse0");
        Assert.True(Get<Target>("Boss2").seged);
    }

    [Fact]
    public void GunmanWalksFromTwentyMetresAndAttacksWithinFifteen()
    {
        // At 40 m the gunman stays put.
        Play("click Play", "10*");
        Assert.Equal(40f, Find("Gunman").transform.position.z);
        // 17 frames of W at 1.2 m move the player to z 20.4, leaving 19.6 m to the gunman, so it
        // starts walking.
        Play("17* W");
        Assert.Contains("Gunman isWalking", Screen);
        string log = Play("wait 2");
        Assert.Contains("Enemy is attacking you", log);
        Assert.Contains("hp 90 ", Screen);
        Assert.Equal(1, Get<AudioSource>("Gunman").oneShots);
        Assert.Equal(1, Get<ParticleSystem>("Gunman").plays);
        Assert.True(Vector3.Distance(Player, Find("Gunman").transform.position) <= 15);
        // A second hit comes within 5 s, taking the player to 80.
        Play("wait 5");
        Assert.Contains("hp 80 ", Screen);
    }

    [Fact]
    public void SoldierFollowsAndShootsWithinAttackDistance()
    {
        Play("click Play");
        soldier enemy = Get<soldier>("Soldier");
        // Both values are set to 1 before the soldier acts; the expected loss in the last step is
        // written as 2 * 3.
        enemy.AttackProbability = enemy.HitAccuracy = 1;
        Play("wait 2");
        Assert.Equal(-60f, Find("Soldier").transform.position.z);
        Assert.Equal(100f, Health.currentHealth);
        // Facing -z, 40 frames of W move the player 48 m toward the soldier, which then starts
        // moving but does not yet hurt.
        Play("MouseX=180", "40* W");
        Assert.True(Find("Soldier").transform.position.z > -60);
        Assert.Equal(100f, Health.currentHealth);
        Play("2* W", "wait 3");
        Assert.Equal(100 - 2 * 3, Health.currentHealth);
    }

    [Fact]
    public void DeadPlayerIsHeldAtTheRespawnPointAndComesBackAfterASecond()
    {
        Play("click Play", "5* W");
        // 60 damage shows on both the player's hp and the Health slider.
        Health.PlayerDamage(60);
        Play("");
        Assert.Contains("hp 40 ", Screen);
        Assert.Contains("Health 40 ", Screen);
        Health.PlayerDamage(40);
        // Once dead, W does not move the player, who stays at Respawn0, (0,1,0), with hp 0.
        Play("W", "5*");
        Assert.Equal(Vector3.zero + Vector3.up, Player);
        Assert.Contains("hp 0 ", Screen);
        // With the W frame and the five before, this makes 12 frames, or 1.2 s, after the death,
        // and the player has come back at 100.
        Play("wait 0.6");
        Assert.Contains("hp 100 ", Screen);
        Assert.Contains("Health 100 ", Screen);
    }

    [Fact]
    public void CheckpointsSetTheRespawnPoint()
    {
        // Facing the checkpoint, E sets respawnhely to 2 and disables RespawnController2.
        Play("click Play", "MouseX=180", "E");
        Assert.Equal(2, Health.respawnhely);
        Assert.False(Get<RespawnController2>("Main Camera").enabled);
        // The player turns back to kill Boss1 with five shots, then faces the checkpoint again. E
        // now sets respawnhely to 1 and restores full health.
        Play("MouseX=180", "5* Mouse0", "MouseX=180");
        Health.PlayerDamage(50);
        Play("E");
        Assert.Equal(1, Health.respawnhely);
        Assert.Equal(100f, Health.currentHealth);
        Play("", "E");
        Assert.Equal(2, Health.respawnhely);
        Assert.False(Get<RespawnController>("Main Camera").enabled);
    }

    [Fact]
    public void GlassDoorShowsItsTextAndOpensOnlyAfterTheFirstBoss()
    {
        // Facing the glass door turns the crosshair white and shows its text, but E opens nothing
        // while Boss1 lives.
        Play("click Play", "MouseX=-90");
        Assert.Contains("Crosshair white", Screen);
        Assert.Contains("DoorText", Screen);
        Play("E");
        Assert.Null(Get<Animator>("GlassDoor").state);
        Play("MouseX=90");
        Assert.Contains("Crosshair red", Screen);
        Assert.DoesNotContain("DoorText", Screen);
        // After Boss1 is killed, E plays the door's open state.
        Play("5* Mouse0", "MouseX=-90", "E");
        Assert.Equal("glass_door_open", Get<Animator>("GlassDoor").state);
    }

    [Fact]
    public void ProjectorShowsItsHintAndTheMissionOnE()
    {
        Play("click Play", "MouseX=90");
        Assert.Contains("Hint \"Nyomjon E-betűt\"", Screen);
        Play("E");
        Assert.Contains("Mission \"Feladatod hogy kiiktass minden ellenfelet", Screen);
        Play("MouseX=-90");
        Assert.DoesNotContain("Hint", Screen);
        Assert.DoesNotContain("Mission", Screen);
    }

    [Fact]
    public void LastDoorLoadsTheCreditsOnE()
    {
        Play("click Play", "MouseX=45");
        Assert.Contains("FinishHint \"Nyomjon E-betűt a játék végéhez!\"", Screen);
        Play("E", "");
        Assert.StartsWith("Credits", Screen);
    }

    [Fact]
    public void EscapePausesAndResumesAndTheMenuButtonsWork()
    {
        // Pausing frees and shows the cursor, shows the pause buttons and sets the mouse
        // sensitivity to 0.
        Play("click Play", "Escape");
        Assert.Contains("paused cursor None | ", Screen);
        Assert.Contains("buttons Resume Menu Quit", Screen);
        Assert.Equal(0f, Get<MouseLook>("Main Camera").mouseSensitivity);
        Play("", "Escape");
        Assert.Contains("running cursor Locked hidden", Screen);
        Play("Escape", "click Resume", "MouseX=10");
        Assert.Contains("running cursor Locked hidden", Screen);
        Assert.Contains("yaw 10 ", Screen);
        Play("Escape", "click Quit");
        Assert.True(Engine.quit);
        Engine.quit = false;
        // Quitting from the pause menu leaves the game paused, but loading the menu shows it
        // running again.
        Play("click Menu", "");
        Assert.StartsWith("Menu | running", Screen);
    }

    [Fact]
    public void CreditsFreeTheCursorAndGoBackToTheMenu()
    {
        Play("click Play", "MouseX=45", "E", "");
        Assert.Contains("cursor None | buttons Menu", Screen);
        Play("click Menu", "");
        Assert.StartsWith("Menu | running", Screen);
    }

    [Fact]
    public void PausedOrReloadingGameNeitherShootsNorSwitches()
    {
        // While paused, the shot leaves Boss1 at 50 and Alpha2 keeps the first weapon. After
        // resuming, R starts a reload and Alpha2 is ignored again.
        Play("click Play", "Escape", "Mouse0", "Alpha2");
        Assert.Contains("Boss1 50 ", Screen);
        Assert.Contains("weapon Fegyver ", Screen);
        Play("Escape", "Mouse0", "R", "Alpha2");
        Assert.Contains("weapon Fegyver ", Screen);
    }

    [Fact]
    public void GunmanDoesNoDamageWhileThePlayerIsDead()
    {
        Play("click Play");
        // Respawn0 is moved to 10 m from the gunman, so the dead player is held within its attack
        // range.
        Find("Respawn0").transform.position = new Vector3(0, 1, 30);
        Health.PlayerDamage(100);
        string log = Play("5*");
        Assert.Contains("Enemy is attacking you", log);
        // The attack is logged but the dead player's hp stays 0, then returns to 100 within the
        // second.
        Assert.Contains("hp 0 ", Screen);
        Play("wait 1");
        Assert.Contains("hp 100 ", Screen);
    }

    [Fact]
    public void EnemyKilledWhileThePlayerIsDeadComesBackWithFullHealth()
    {
        Play("click Play", "4* Mouse0");
        Health.PlayerDamage(100);
        // The shot that would finish Boss1 while the player is dead leaves it back at its full 50.
        Play("", "Mouse0");
        Assert.Contains("Boss1 50 ", Screen);
    }
}
