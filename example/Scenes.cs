// The three scenes, laid out from the game's own classes as Unity's scene files would: 0 Menu, 1 the level, 2 the credits.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each scene method only creates objects. The engine calls it when that scene loads.
/// </summary>
public static class Scenes
{
    // The layers that the scripts' masks name.
    const int DoorLayer = 8, ProjectorLayer = 9, FinishLayer = 10, CheckpointLayer = 11, GroundLayer = 12;

    public static void Register()
    {
        // The list is cleared first because Host.Start runs again in every test. Without this, the
        // scenes would be added again behind the old ones. The order sets the build indices: Menu
        // 0, Level 1, Credits 2.
        Engine.scenes.Clear();
        Engine.scenes.Add(("Menu", Menu));
        Engine.scenes.Add(("Level", Level));
        Engine.scenes.Add(("Credits", Credits));
    }

    static void Menu()
    {
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        Button("Play", null, menu.PlayGame);
        Button("Quit", null, menu.QuitGame);
        SaveSettings settings = Make("Settings").AddComponent<SaveSettings>();
        // The slider is named "Sensitivity", so the status shows "Sensitivity 3" after a save of
        // 3.
        settings.sensSlider = Make("Sensitivity").AddComponent<Slider>();
        Button("Save", null, settings.SaveSens);
    }

    static void Credits()
    {
        Button("Menu", null, Make("EndCredit").AddComponent<EndCredit>().LoadMenu);
    }

    // The player starts at the origin facing +z; the projector lies at 90°, the checkpoint at 180°,
    // the glass door at -90°, the last door at 45°, the bosses ahead, the enemies far off.
    static void Level()
    {
        // A 200×1×200 box centred at y -0.5 puts the ground's top at y 0. Its layer is the one the
        // player's groundMask names.
        Solid("Ground", new Vector3(0, -0.5f, 0), "Untagged", GroundLayer).GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        // UI objects are parented here or under panels, so hiding a panel hides its children from
        // Shown.
        Transform canvas = Make("Canvas").transform;

        // The CharacterController's default height 2 centred at y 1 puts the player's feet on the
        // ground's top at y 0.
        GameObject player = Make("Player", null, new Vector3(0, 1, 0), "Player");
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.controller = player.AddComponent<CharacterController>();
        // The local offset (0,-1,0) puts the ground check at the feet. That is world y 0, on the
        // ground box's top face.
        movement.groundCheck = Make("GroundCheck", player.transform, new Vector3(0, -1, 0)).transform;
        movement.groundMask = 1 << GroundLayer;
        movement.reducedHegiht = 1f;
        PlayerHealthbar health = player.AddComponent<PlayerHealthbar>();
        health.slider = Make("Health", canvas).AddComponent<Slider>();
        health.slider.value = 100;
        // Select's index names the points Respawn0, Respawn1 and Respawn2 in this order: the
        // origin, behind at z -6, and at (5,1,5).
        health.playerRespawn = new[] { new Vector3(0, 1, 0), new Vector3(0, 1, -6), new Vector3(5, 1, 5) }
            .Select((position, i) => Make("Respawn" + i, null, position).transform).ToArray();
        player.AddComponent<PlayerManager>().player = player;

        // The camera sits 0.6 above the player's centre. The MainCamera tag is what Camera.main
        // searches for.
        GameObject view = Make("Main Camera", player.transform, new Vector3(0, 0.6f, 0), "MainCamera");
        Camera camera = view.AddComponent<Camera>();
        view.AddComponent<MouseLook>().playerBody = player.transform;
        DoorRaycast doorRay = view.AddComponent<DoorRaycast>();
        // Both DoorRaycast fields are private, so they are filled through Serialize. The LayerMask
        // comes from an int by its implicit conversion.
        Serialize(doorRay, "layerMaskInteract", (LayerMask)(1 << DoorLayer));
        Image crosshair = Make("Crosshair", canvas).AddComponent<Image>();
        // The crosshair starts red; the status reports it as either red or white.
        crosshair.color = Color.red;
        Serialize(doorRay, "crosshair", crosshair);
        ProjectorDialouge projector = view.AddComponent<ProjectorDialouge>();
        projector.egy = Label("Hint", canvas);
        projector.ketto = Label("Mission", canvas);
        projector.layer = 1 << ProjectorLayer;
        FinishGame finish = view.AddComponent<FinishGame>();
        finish.egy = Label("FinishHint", canvas);
        finish.layer = 1 << FinishLayer;
        view.AddComponent<RespawnController>().layer = 1 << CheckpointLayer;
        view.AddComponent<RespawnController2>().layer = 1 << CheckpointLayer;

        // The arm gets the "SetINactive" tag. The status lists it as "Arm hidden" whenever its
        // renderer is disabled or its object is inactive.
        Make("Arm", view.transform, Vector3.zero, "SetINactive").AddComponent<SkinnedMeshRenderer>();
        // One impact object at the root is shared by all three guns; a shot's copy appears as
        // "ImpactEffect(Clone)".
        GameObject impact = Make("ImpactEffect");
        impact.AddComponent<ParticleSystem>();
        GameObject holder = Make("WeaponHolder", view.transform);
        holder.AddComponent<AudioSource>();
        // Each weapon's tag equals its name. Its ammo labels are children of the weapon, so only
        // the labels of the active weapon are shown.
        foreach (string tag in new[] { "Fegyver", "Fegyver2", "Fegyver3" })
        {
            GameObject weapon = Make(tag, holder.transform, Vector3.zero, tag);
            gun g = weapon.AddComponent<gun>();
            g.ammoDisplay = Label("Ammo", weapon.transform);
            g.maxMagDisplay = Label("Reserve", weapon.transform);
            g.outOfAmmoDisplay = Label("OutOfAmmo", weapon.transform);
            g.outOfAmmoDisplay.enabled = false;
            g.fpsCam = camera;
            g.muzzleFlash = weapon.AddComponent<ParticleSystem>();
            g.impactEffect = impact;
            g.animator = weapon.AddComponent<Animator>();
        }
        holder.AddComponent<WeaponSwitch>();
        Make("MouseSens").AddComponent<MouseSens>();

        PauseMenu pause = Make("PauseMenu", null, Vector3.zero, "PauseMenu").AddComponent<PauseMenu>();
        pause.PauseMenuUI = Make("PausePanel", canvas);
        pause.PauseMenuUI2 = Make("PauseBackground", canvas);
        // The pause buttons sit under PausePanel. Because the panel is deactivated below, they
        // only appear, and can only be clicked, while it is active.
        Button("Resume", pause.PauseMenuUI.transform, pause.Resume);
        Button("Menu", pause.PauseMenuUI.transform, pause.LoadMenu);
        Button("Quit", pause.PauseMenuUI.transform, pause.QuitGame);
        pause.PauseMenuUI.SetActive(false);
        pause.PauseMenuUI2.SetActive(false);

        // The gunman starts 40 m straight ahead, on the player's +z line.
        GameObject gunman = Enemy("Gunman", new Vector3(0, 1, 40), "Untagged");
        EnemyAI ai = gunman.AddComponent<EnemyAI>();
        gunman.AddComponent<NavMeshAgent>();
        gunman.AddComponent<Animator>();
        gunman.AddComponent<AudioSource>();
        ai.muzzleFlash = gunman.AddComponent<ParticleSystem>();
        // A hit of 10 takes the player from 100 to 90.
        ai.induloDamage = 10;

        // The soldier starts 60 m behind and walks at 0.5 m/s, slower than the agent default of
        // 3.5.
        GameObject soldierObject = Enemy("Soldier", new Vector3(0, 1, -60), "Untagged");
        soldier soldierScript = soldierObject.AddComponent<soldier>();
        soldierScript.Player = player;
        soldierObject.AddComponent<NavMeshAgent>().speed = 0.5f;

        // Boss1 is 8 m directly ahead, so a shot from the starting pose hits it. Its Rigidbody is
        // what a shot pushes.
        GameObject firstBoss = Enemy("Boss1", new Vector3(0, 1, 8), "ElsoBoss");
        firstBoss.GetComponent<Target>().harmadikfegyver = Label("BossMessage", canvas);
        firstBoss.AddComponent<Rigidbody>();
        Enemy("Boss2", new Vector3(-6, 1, 6), "MasodikBoss");

        GameObject door = Solid("GlassDoor", new Vector3(-3, 1, 0), "InteractiveObject", DoorLayer);
        door.AddComponent<Animator>();
        door.AddComponent<DoorController>();
        door.AddComponent<OpenDoorText>().DoorText = Label("DoorText", canvas, "Nyomjon E-betűt az ajtó kinyitásához!").gameObject;
        Solid("Checkpoint", new Vector3(0, 1, -3), "InteractiveObject", CheckpointLayer);
        Solid("Projector", new Vector3(3, 1, 0), "projector", ProjectorLayer);
        // About 3.1 m away along the 45° diagonal.
        Solid("LastDoor", new Vector3(2.2f, 1, 2.2f), "utolsoajto", FinishLayer);
    }

    /// <summary>
    /// The position is local to the parent, or the world position when there is none.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged")
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = position;
        return gameObject;
    }

    /// <summary>
    /// The box is 1×2×1 around the position, so at y 1 it spans y 0 to 2 and sits on the ground.
    /// </summary>
    static GameObject Solid(string name, Vector3 position, string tag, int layer)
    {
        GameObject gameObject = Make(name, null, position, tag);
        gameObject.layer = layer;
        gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        return gameObject;
    }

    static GameObject Enemy(string name, Vector3 position, string tag)
    {
        // Enemies use layer 0 (Default).
        GameObject gameObject = Solid(name, position, tag, 0);
        gameObject.AddComponent<Target>().enemy = gameObject;
        return gameObject;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Button(string name, Transform parent, Action onClick)
    {
        // Assigning replaces any earlier handler rather than adding to it.
        Make(name, parent).AddComponent<Button>().onClick = onClick;
    }

    // Fills a private [SerializeField], as Unity's scene loading does.
    static void Serialize(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
