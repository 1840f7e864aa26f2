// Does the engine's part that the saved scene would: builds the shooting range's objects, wires the
// Inspector values, prefabs and the guns' animation events, and runs frames from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cinemachine;
using FMODUnity;
using StandIn;
using TMPro;
using UnityEngine;

/// <summary>
/// Build is the only way to get a scene, and its steps must run in the order shown. The public
/// fields hold the objects that Status and the host read after the scene is built. The private
/// fields hold prefabs and the GunCheck, which later steps wire into other objects.
/// </summary>
public class GameScene
{
    public GameObject Player, FaceCam, GunAnch, AKM, KS, Makarov, WorkBench, WeaponSelectRig;
    public GameObject[] Targets;


    /// <summary>
    /// Assigned in BuildPlayer before any gun is made, so that Gun and Magazines can hand it to
    /// each MagSwap and MagEnabler.
    /// </summary>
    GunCheck gunCheck;
    /// <summary>
    /// Set by BuildPrefabs; BuildRange, Ejection and Gun read them, so BuildPrefabs has to come
    /// first.
    /// </summary>
    GameObject bullet, flash, sparks, tracer;
    /// <summary>
    /// Indexed 0 standard, 1 hollow point, 2 armour piercing; Ejection maps them to its three shell
    /// fields in that order.
    /// </summary>
    GameObject[] casings;

    /// <summary>Empties the stand-in's scene and builds the game's scene in it.</summary>
    public static GameScene Build(int seed = 0)
    {
        // Reset comes first so that every object made afterwards belongs to the new scene and gets
        // no Awake or OnEnable until the first frame loads it.
        EngineHost.Reset(seed);
        var scene = new GameScene();
        // Order matters: the range and guns need the prefabs, the workbench reads the carried
        // guns' PartDegManagers and the Player's Camswap, and the menu needs FaceCam and the
        // Player's InputManager.
        scene.BuildPrefabs();
        scene.BuildRange();
        scene.BuildPlayer();
        scene.BuildWorkBench();
        scene.BuildMenuAndExtras();
        return scene;
    }

    /// <summary>
    /// The rotation is nullable so callers can leave it out and get identity; a struct default
    /// parameter could only be the all-zero quaternion. A null parent leaves the object at the
    /// root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 position = default, Quaternion? rotation = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = position;
        go.transform.localRotation = rotation ?? Quaternion.identity;
        return go;
    }

    /// <summary>Sets serialized fields by name, public or private, as the scene loader does.</summary>
    static T Wire<T>(T component, params (string field, object value)[] fields) where T : Component
    {
        // GetField without DeclaredOnly finds public fields from base classes, but not private
        // fields declared in a base class. A name that matches nothing gives null and a
        // NullReferenceException on the next line. SetValue does not convert numbers, so a boxed
        // int into a float field throws ArgumentException; hence the f suffixes and the int
        // BulletSpeed.
        foreach (var (field, value) in fields)
        {
            var info = component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            info.SetValue(component, value);
        }
        return component;
    }

    /// <summary>
    /// GetField with no binding flags finds only public fields, so every field Status reads this
    /// way must be public or the read throws.
    /// </summary>
    static object Read(Component component, string field) =>
        component.GetType().GetField(field).GetValue(component);

    /// <summary>
    /// Every virtual camera starts at priority 0; LiveCamera then picks among them by priority and
    /// order of creation.
    /// </summary>
    static CinemachineVirtualCamera Camera(string name, Transform parent, Vector3 position = default)
    {
        var cam = Make(name, parent, position).AddComponent<CinemachineVirtualCamera>();
        cam.Priority = 0;
        return cam;
    }

    static Material Paint(string name, Color color) => new Material { name = name, color = color };

    /// <summary>
    /// Returns its argument so it can sit inside the Select lambdas. Prefab objects are left out of
    /// Live and get no callbacks.
    /// </summary>
    static GameObject Prefab(GameObject asset)
    {
        EngineHost.MakePrefab(asset);
        return asset;
    }

    /// <summary>
    /// Each prefab's children, such as the bullet's Trail, are made before Prefab is called, so
    /// MakePrefab's walk over the children marks them too.
    /// </summary>
    void BuildPrefabs()
    {
        bullet = Make("Bullet");
        bullet.AddComponent<BulletScript>();
        var trail = Make("Trail", bullet.transform);
        trail.AddComponent<TrailRenderer>();
        TrailMaterials(trail);
        Prefab(bullet);

        // The order of the names fixes the casings indexes that Ejection relies on.
        casings = new[] { "Casing", "Casing (HP)", "Casing (AP)" }.Select(n =>
        {
            var casing = Make(n);
            casing.AddComponent<Rigidbody>();
            return Prefab(casing);
        }).ToArray();
        flash = Make("MuzzleFlash");
        flash.AddComponent<ParticleSystem>();
        Prefab(flash);
        sparks = Make("Sparks");
        sparks.AddComponent<ParticleSystem>();
        Prefab(sparks);
        tracer = Make("Tracer");
        tracer.AddComponent<TrailRenderer>();
        TrailMaterials(tracer);
        tracer.AddComponent<TrailMovement>();
        Prefab(tracer);
    }

    /// <summary>
    /// Each trail gets one material per round type: standard yellowish, AP red, HP blue.
    /// </summary>
    static void TrailMaterials(GameObject trail)
    {
        var manager = trail.AddComponent<TrailMaterialManager>();
        manager.Standard = Paint("Trail Standard", new Color(1, 1, 0.6f));
        manager.AP = Paint("Trail AP", Color.red);
        manager.HP = Paint("Trail HP", Color.blue);
    }

    /// <summary>
    /// Each name becomes an empty prefab; magazines use them only by position, 0 standard, 1
    /// hollow, 2 AP.
    /// </summary>
    static GameObject[] Rounds(params string[] names) => names.Select(n => Prefab(Make(n))).ToArray();

    /// <summary>
    /// The floor box is centred at y = -0.5 and is 1 high, so its top is at y = 0.
    /// </summary>
    void BuildRange()
    {
        var floor = Make("Floor", null, new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>();
        floor.size = new Vector3(200, 1, 200);
        // The index i names the targets "Target 1" to "Target 3". Because show joins its words,
        // "show Target 1" works, but click and select take only one word, so "click Target 1 …"
        // would look for "Target".
        Targets = new[] { new Vector3(0, 1.5f, 20), new Vector3(0, 1.5f, 30), new Vector3(-5, 1.5f, 25) }.Select((p, i) =>
        {
            var target = Make("Target " + (i + 1), null, p);
            target.AddComponent<BoxCollider>().size = new Vector3(3, 3, 0.2f);
            target.AddComponent<MeshRenderer>().material = Paint("Target " + (i + 1), new Color(0.8f, 0.2f, 0.2f));
            target.AddComponent<Rigidbody>().mass = 20;
            Wire(target.AddComponent<TargetHit>(), ("particlesPrefab", sparks), ("impactForce", 100f));
            return target;
        }).ToArray();

        // The hitscan rifle shoots along -forward, so it stands turned away from the targets.
        var rifle = Make("Rifle", null, new Vector3(-5, 1.5f, 2));
        var origin = Make("RaycastOrigin", rifle.transform, Vector3.zero, Quaternion.Euler(0, 180, 0));
        var muzzle = Make("MuzzleSpawn", rifle.transform, new Vector3(0, 0, 0.5f));
        // Both trail fields get the same TrailRenderer of the tracer prefab. BulletSpeed is boxed
        // as an int, so the Fire field must be an int for SetValue to accept it.
        Wire(rifle.AddComponent<Fire>(), ("RaycastOrigin", origin.transform), ("tracerEffect", tracer.GetComponent<TrailRenderer>()),
            ("tracer", tracer.GetComponent<TrailRenderer>()), ("MuzzleFlash", flash.GetComponent<ParticleSystem>()), ("MuzzleSpawn", muzzle),
            ("EjectionGO", Ejection(rifle.transform)), ("BulletSpeed", 100));
        rifle.AddComponent<MuzzleFlash>();
    }

    /// <summary>
    /// Needs casings, so it runs only after BuildPrefabs. Inside Gun it is the third child made,
    /// which puts it at index 2.
    /// </summary>
    GameObject Ejection(Transform gun)
    {
        var ejection = Make("Ejection", gun, new Vector3(0.05f, 0, 0));
        // The three multipliers are all 1, so shells are thrown with the script's own base values
        // unscaled.
        Wire(ejection.AddComponent<EjectionManager>(), ("StandardShellGo", casings[0]), ("HPShellGo", casings[1]), ("APShellGo", casings[2]),
            ("UpMultiplyer", 1f), ("OutMultiplyer", 1f), ("RotMultiplyer", 1f));
        return ejection;
    }

    /// <summary>
    /// Components are added in this order, and scripts get their callbacks in the order they were
    /// added, so this order is also the Player's per-frame update order.
    /// </summary>
    void BuildPlayer()
    {
        Player = Make("Player", null, new Vector3(0, 1, 0));
        Player.AddComponent<CharacterController>();
        Player.AddComponent<MeshRenderer>();
        Player.AddComponent<PlayerMotor>();
        var look = Player.AddComponent<PlayerLook>();
        var input = Player.AddComponent<InputManager>();
        var camswap = Player.AddComponent<Camswap>();
        var swap = Player.AddComponent<WeaponSwap>();
        // Kept in a field because Gun and Magazines, called below, read it.
        gunCheck = Player.AddComponent<GunCheck>();
        var disabler = Player.AddComponent<PlayerDisabler>();
        Player.AddComponent<UIManager>();

        // The camera sits 0.6 above the Player's origin, which is at y = 1, so it looks out from y
        // = 1.6.
        var faceCam = Camera("FaceCam", Player.transform, new Vector3(0, 0.6f, 0));
        FaceCam = faceCam.gameObject;
        // The guns' models face backwards, so the anchor turns them round to shoot where the player looks.
        GunAnch = Make("GunAnch", FaceCam.transform, new Vector3(0.2f, -0.2f, 0.5f), Quaternion.Euler(0, 180, 0));
        // The KS hangs on the back and the Makarov at the hip, out of the anchor, so only the AKM
        // starts in hand.
        var backHolder = Make("BackHolder", Player.transform, new Vector3(0, 0.2f, -0.4f));
        var makHolder = Make("MakHolder", Player.transform, new Vector3(0.35f, -0.1f, 0));

        // The AKM is the first and only child of GunAnch, which is what Status's GetChild(0) reads
        // as the held gun. The last argument, 60, is the MaxThroughput given to each of its parts.
        AKM = Gun<FireNEWakm>("AKM", GunAnch.transform, Quaternion.identity, true, 60);
        Magazines<MagAKM, MagManagerAKM>(AKM, 30, Rounds("AKM (7.62×39mm)", "AKM (7.62×39mm) (Hollow)", "AKM (7.62×39mm) (AP)"));
        // Stock true gives the KS a StockDeg part; the Makarov below gets none, which Display
        // checks for.
        KS = Gun<FireNEWks>("KS", backHolder.transform, Quaternion.Euler(50, 90, 0), true, 12);
        Makarov = Gun<FireNEWmak>("Makarov", makHolder.transform, Quaternion.Euler(-90, 180, 0), false, 16);
        Magazines<MagMak, MagManagerMak>(Makarov, 8, Rounds("Makarov (9x18mm) (2)", "Makarov (9x18mm) (HP)", "Makarov (9x18mm) (AP)"));

        // The KS holds its shells in a tube under child 4 and fakes reloads one shell at a time.
        Transform tubeAnchor = KS.transform.GetChild(4);
        // Made before anything else under the anchor, so it is child 0 there, where Status looks
        // for the magazine. The KS gets no Magazines call.
        var tube = Make("KS Tube", tubeAnchor).AddComponent<MagKS>();
        tube.Bullet1 = Rounds("23×75mmR")[0];
        // A four-shell tube, against 30 rounds for the AKM and 8 for the Makarov.
        tube.MaxAmmoCount = 4;
        // The KS magazine holder gets only an empty placeholder.
        Make("KS Spare", KS.transform.GetChild(5));
        // The manager sits on the anchor itself, as Magazines does for the other guns, and is
        // added after the tube.
        var manager = tubeAnchor.gameObject.AddComponent<MagManagerKS>();
        manager.MagAnch = tubeAnchor.gameObject;
        manager.HostGunGO = KS;
        // FireNEWks needs tube, manager and its own GameObject, beyond what Gun already wired for
        // every gun.
        Wire(KS.GetComponent<FireNEWks>(), ("MagKs", tube), ("MagManager", manager), ("GunItself", KS));
        KS.GetComponent<MagSwap>().FireKS = KS.GetComponent<FireNEWks>();
        // Gun has already named the Cock and Reload events for every gun; these two calls list the
        // KS's own methods for them: cocking also ejects a shell, and reloading adds a single
        // shell.
        EngineHost.AnimationEvents(KS.GetComponent<Animator>(), "Cock", "EjectBullet", "CycleChamberLogic");
        EngineHost.AnimationEvents(KS.GetComponent<Animator>(), "Reload", "AddBullet");

        // Only the AKM keeps its animator and fire script on at the start. The cast to Behaviour
        // gives the ?? a common type, picking FireNEWks on the KS and FireNEWmak on the Makarov.
        foreach (GameObject holstered in new[] { KS, Makarov })
        {
            holstered.GetComponent<Animator>().enabled = false;
            ((Behaviour)holstered.GetComponent<FireNEWks>() ?? holstered.GetComponent<FireNEWmak>()).enabled = false;
        }

        look.cam = faceCam;
        // One chained assignment sets all three sensitivities to 10.
        look.xSensitivity = look.ySensitivity = look.lookSensitivity = 10;
        input.GunAnchor = GunAnch;
        camswap.FaceCam = faceCam;
        camswap.gunAnch = GunAnch;
        camswap.CamParent = FaceCam;
        swap.GunAnch = GunAnch;
        swap.AKMGO = AKM;
        swap.KSGO = KS;
        swap.MakarovGO = Makarov;
        swap.BackHolder = backHolder;
        swap.MakHolder = makHolder;
        swap.ADSBufferTime = 0.2f;
        // WeaponSwap starts out treating the AKM as the gun on the anchor, which matches where it
        // was made.
        swap.AnchChild = AKM.transform;
        swap.AnchChildGO = AKM;
        gunCheck.AKM = AKM;
        gunCheck.Makarov = Makarov;
        gunCheck.KS = KS;
        gunCheck.GunAnch = GunAnch;
        disabler.AKM = AKM;
        disabler.Mak = Makarov;
        disabler.KS = KS;
    }

    /// <summary>
    /// Children 0 to 5: RaycastOrigin, MuzzleSpawn, Ejection, the aiming camera, the magazine anchor
    /// (index 4, where the fire scripts look), the magazine holder; then the worn parts.
    /// </summary>
    GameObject Gun<TFire>(string name, Transform holder, Quaternion rotation, bool stock, int maxThroughput) where TFire : MonoBehaviour, new()
    {
        // The gun's children are made in a fixed order. Their indexes (4 for the magazine anchor,
        // 5 for the holder) are read by Magazines, the KS code and Status, so inserting a child
        // earlier would shift them.
        var gun = Make(name, holder, Vector3.zero, rotation);
        var animator = gun.AddComponent<Animator>();
        // The origin is rotated 180° so its forward is the gun's -z. With GunAnch also turned
        // 180°, that is the direction the player looks, and the muzzle at -0.65 sits just past it.
        var origin = Make("RaycastOrigin", gun.transform, new Vector3(0, 0, -0.6f), Quaternion.Euler(0, 180, 0));
        var muzzle = Make("MuzzleSpawn", gun.transform, new Vector3(0, 0, -0.65f));
        var ejection = Ejection(gun.transform);
        Camera(name + " ADS Cam", gun.transform, new Vector3(0, 0.1f, 0.3f));
        var anchor = Make(name + " MagAnchor", gun.transform, new Vector3(0, -0.1f, -0.2f));
        var magHolder = Make(name + " MagHolder", gun.transform, new Vector3(0, -0.1f, 0.1f));

        // The parts come after the six children above, so they take index 6 onwards.
        var wear = gun.AddComponent<PartDegManager>();
        // A local function that closes over name and maxThroughput. Each part gets its own
        // PartData and its own grey material with zero alpha.
        PartDegMB Part(string part)
        {
            var data = ScriptableObject.CreateInstance<PartData>();
            data.PartName = part;
            data.MaxThroughput = maxThroughput;
            var mb = Make(name + " " + part, gun.transform).AddComponent<PartDegMB>();
            mb.Material = Paint(name + " " + part, new Color(0.3f, 0.3f, 0.3f, 0));
            // The field name is the part plus "Data", for example "Barrel" gives "BarrelData";
            // PartDegMB needs one such field per part, or Wire throws.
            return Wire(mb, (part + "Data", data));
        }
        // The field keeps the spelling "ReciverDeg", and the part name "Reciver" gives the field
        // "ReciverData".
        wear.BarrelDeg = Part("Barrel");
        wear.MagDeg = Part("Mag");
        wear.ReciverDeg = Part("Reciver");
        if (stock) wear.StockDeg = Part("Stock");

        // Every fire script gets the same bullet, flash and physics values. The FMOD event path is
        // built from the gun's name, for example "event:/Guns/AKM".
        Wire(gun.AddComponent<TFire>(), ("RaycastOrigin", origin.transform), ("bulletPref", bullet), ("shootSpeed", 100f),
            ("gravityForce", 9.8f), ("bulletLifetime", 3f), ("MuzzleFlashPref", flash.GetComponent<ParticleSystem>()),
            ("MuzzleSpawn", muzzle), ("EjectionGO", ejection), ("PartDegMang", wear), ("MagAnchor", anchor.transform),
            ("GunFired", new EventReference { Path = "event:/Guns/" + name }));
        // Added after the fire script, so within the gun's own object it updates after firing.
        var magSwap = gun.AddComponent<MagSwap>();
        magSwap.MagParent = anchor;
        magSwap.MagHolder = magHolder;
        magSwap.GunCheck = gunCheck;
        // These are the defaults for every gun; the KS has its own lists set after this returns.
        EngineHost.AnimationEvents(animator, "Cock", "CycleChamberLogic");
        EngineHost.AnimationEvents(animator, "Reload", "ReloadLogic");
        return gun;
    }

    /// <summary>The magazine in use under the anchor, two more in the holder.</summary>
    void Magazines<TMag, TManager>(GameObject gun, int size, GameObject[] rounds) where TMag : MonoBehaviour, new() where TManager : MonoBehaviour, new()
    {
        // Both indexes come from Gun's child layout, so this runs only on an object Gun made.
        Transform anchor = gun.transform.GetChild(4), holder = gun.transform.GetChild(5);
        // Range(1, 3) gives 1, 2, 3. Magazine 1 goes under the anchor as the one in use, and 2 and
        // 3 under the holder. rounds must have at least three entries.
        gun.GetComponent<MagSwap>().Mags = Enumerable.Range(1, 3).Select(i =>
        {
            // As the first child of the anchor, magazine 1 is what Status reads through
            // GetChild(4).GetChild(0).
            var mag = Make(gun.name + " Mag " + i, i == 1 ? anchor : holder);
            Wire(mag.AddComponent<TMag>(), ("Bullet1", rounds[0]), ("Bullet2", rounds[1]), ("Bullet3", rounds[2]),
                ("MaxAmmoCount", size), ("MagParent", anchor));
            Wire(mag.AddComponent<MagEnabler>(), ("MagParent", anchor), ("GunCheck", gunCheck));
            return mag;
        }).ToArray();
        // Added after the magazines, so each frame a magazine counts its rounds before its manager reads them.
        Wire(anchor.gameObject.AddComponent<TManager>(), ("MagAnch", anchor.gameObject), ("HostGunGO", gun));
    }

    /// <summary>
    /// Builds the bench trigger, the weapon-select rig with one display gun per carried gun, and
    /// wires the menu and bench input both ways. It has to run after BuildPlayer.
    /// </summary>
    void BuildWorkBench()
    {
        // A 2×2×2 trigger at (4, 1, 0), four units from where the Player starts, so the player is
        // not inside it on the first frame.
        WorkBench = Make("WorkBench", null, new Vector3(4, 1, 0));
        var trigger = WorkBench.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(2, 2, 2);
        var interact = WorkBench.AddComponent<WorkBenchInteract>();
        var benchInput = WorkBench.AddComponent<WorkBenchIntputManager>();
        // Bench input starts disabled; WorkBenchInteract holds it and can switch it on.
        benchInput.enabled = false;

        WeaponSelectRig = Make("WeaponSelect", null, new Vector3(4, 1.5f, 1.5f));
        var benchCam = Camera("WorkBenchCam", WeaponSelectRig.transform);
        var select = WeaponSelectRig.AddComponent<WeaponSelect>();
        var menu = WeaponSelectRig.AddComponent<MenuManager>();
        // This MenuManager is marked as the weapon-select one.
        menu.WeaponSelect = true;

        // Each display gun's PartFix mends the parts of the gun the player carries.
        (GameObject gun, PartSelect parts, CinemachineVirtualCamera cam, Transform target) Display(string name, GameObject carried, float x)
        {
            // Display guns stand in a row at x = 3, 4, 5, z = 3; each has a matching "View" point
            // 1.5 back and 0.5 higher.
            var gun = Make("Bench " + name, null, new Vector3(x, 1, 3));
            gun.AddComponent<Animator>();
            var parts = gun.AddComponent<PartSelect>();
            var fix = gun.AddComponent<PartFix>();
            // Reads the carried gun's wear parts, so that the fixes act on those parts and their
            // materials.
            var wear = carried.GetComponent<PartDegManager>();
            var cam = Camera(name + " Bench Cam", gun.transform, new Vector3(0, 0.5f, -1));
            parts.partFix = fix;
            parts.Body = Make(gun.name + " Body", gun.transform);
            parts.Barell = Make(gun.name + " Barrel", gun.transform);
            parts.Mag = Make(gun.name + " Mag", gun.transform);
            fix.Body = wear.ReciverDeg.gameObject;
            fix.BodyMat = wear.ReciverDeg.Material;
            fix.Barrel = wear.BarrelDeg.gameObject;
            fix.BarrelMat = wear.BarrelDeg.Material;
            fix.Mag = wear.MagDeg.gameObject;
            fix.MagMat = wear.MagDeg.Material;
            // Only a gun built with a stock has a StockDeg, here the KS and AKM, so only they get
            // a Stock part and fix.
            if (wear.StockDeg != null)
            {
                parts.Stock = Make(gun.name + " Stock", gun.transform);
                fix.Stock = wear.StockDeg.gameObject;
                fix.StockMat = wear.StockDeg.Material;
            }
            // Switched off before the first frame, so their scripts get no Awake until something
            // activates them. The View transforms are separate root objects and stay active.
            gun.SetActive(false);
            // The View object is made at the root, not under the display gun, so deactivating the
            // gun does not hide it.
            return (gun, parts, cam, Make(name + " View", null, new Vector3(x, 1.5f, 1.5f)).transform);
        }
        // The order KS, AKM, Makarov matches the x positions 3, 4, 5.
        var ks = Display("KS", KS, 3);
        var akm = Display("AKM", AKM, 4);
        var mak = Display("Makarov", Makarov, 5);

        // The rig's own camera is the main bench view; the per-gun cameras come from Display.
        select.Main = benchCam;
        (select.KS, select.AKM, select.Mak) = (ks.cam, akm.cam, mak.cam);
        (select.KSTarget, select.AKMTarget, select.MakTarget) = (ks.target, akm.target, mak.target);
        (select.KSAnimator, select.AKMAnimator, select.MakAnimator) = (ks.gun.GetComponent<Animator>(), akm.gun.GetComponent<Animator>(), mak.gun.GetComponent<Animator>());
        (select.KSPartSelect, select.AKMPartSelect, select.MakPartSelect) = (ks.parts, akm.parts, mak.parts);
        select.MenuManager = menu;
        menu.weaponSelect = select;
        (menu.KSPartSelect, menu.AKMPartSelect, menu.MakPartSelect) = (ks.parts, akm.parts, mak.parts);

        // The same workbench camera goes to Camswap so the player's camera switching can reach it.
        var camswap = Player.GetComponent<Camswap>();
        camswap.WorkBenchCam = benchCam;
        interact.camSwap = camswap;
        interact.Player = Player.GetComponent<PlayerDisabler>();
        (interact.KS, interact.AKM, interact.Mak) = (ks.gun, akm.gun, mak.gun);
        interact.WorkBenchIntputManager = benchInput;
        benchInput.WeaponSelect = select;
        benchInput.MenuManager = menu;
        Player.GetComponent<InputManager>().WorkBench = interact;
    }

    /// <summary>
    /// Main menu, audio and the remaining scene scripts; it runs last because it needs FaceCam and
    /// the Player's components.
    /// </summary>
    void BuildMenuAndExtras()
    {
        var mainMenu = Make("MainMenu");
        var menu = mainMenu.AddComponent<MenuCamManager>();
        // A root camera at (0, 3, -5), behind and above the player's start.
        menu.Menu = Camera("MenuCam", null, new Vector3(0, 3, -5));
        menu.Main = FaceCam.GetComponent<CinemachineVirtualCamera>();
        menu.PlayerDisabler = Player.GetComponent<PlayerDisabler>();
        // The canvas is a bare object, with no children.
        menu.Canvas = Make("Canvas").AddComponent<Canvas>();
        Player.GetComponent<InputManager>().camManager = menu;

        Make("AudioManager").AddComponent<AudioManager>();
        Make("Sun", null, new Vector3(0, 50, 0)).AddComponent<SunSpin>();
        Make("Flag", null, new Vector3(3, 2, 10)).AddComponent<RotationOffset>();
        // Sets the script's percent field to 30.
        Make("Roller").AddComponent<NewBehaviourScript>().percent = 30;

        var dropdowns = Make("DropdownSample");
        var label = Make("Label", dropdowns.transform).AddComponent<TextMeshProUGUI>();
        var plain = Make("Dropdown", dropdowns.transform).AddComponent<TMP_Dropdown>();
        var withPlaceholder = Make("DropdownWithPlaceholder", dropdowns.transform).AddComponent<TMP_Dropdown>();
        // Set to -1 so this dropdown starts with no option chosen, unlike the plain one.
        withPlaceholder.value = -1;
        Wire(dropdowns.AddComponent<DropdownSample>(), ("text", label), ("dropdownWithoutPlaceholder", plain), ("dropdownWithPlaceholder", withPlaceholder));
    }

    /// <summary>Runs one typed command; returns an error to print instead of the status line, or null.</summary>
    public string Run(string line)
    {
        // An empty or blank line leaves words empty, so words[0] throws IndexOutOfRangeException,
        // which is caught below.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] args = words.Skip(1).ToArray();
        // Invariant culture makes "0.5" parse the same under every locale; a bad or missing number
        // throws and is caught.
        float Number(int i) => float.Parse(args[i], CultureInfo.InvariantCulture);
        try
        {
            // Every command except wait and show runs one more frame at the end.
            switch (words[0])
            {
                // A press takes two frames. The keys go down in the first frame and are queued up
                // after it; the frame at the end then sees them go up. So the key is held for
                // exactly one frame.
                case "press":
                    EngineHost.KeyDown(args);
                    EngineHost.RunFrame();
                    EngineHost.KeyUp(args);
                    break;
                case "hold": EngineHost.KeyDown(args); break;
                case "release": EngineHost.KeyUp(args); break;
                case "look": EngineHost.MoveMouse(Number(0), Number(1)); break;
                // Runs Round(seconds / 0.02) frames with no extra frame, for example "wait 1" runs
                // 50; it stops early if the game quits.
                case "wait":
                    EngineHost.RunSeconds(Number(0));
                    return null;
                // Only the first word after the command is the object name, so names with spaces
                // cannot be clicked or selected.
                case "click":
                case "select":
                    // GameObject.Find returns active objects only.
                    GameObject target = GameObject.Find(args[0]);
                    if (target == null) return $"no active object named {args[0]}";
                    if (words[0] == "click") target.SendMessage(args[1]);
                    else target.GetComponent<TMP_Dropdown>().value = int.Parse(args[1]);
                    break;
                case "show":
                    // Joins every argument, so names with spaces such as "Target 1" can be shown.
                    // It lists every live match, and no frame runs.
                    string name = string.Join(" ", args);
                    List<Transform> found = EngineHost.Live<Transform>().Where(t => t.name == name).ToList();
                    if (found.Count == 0) return $"no active object named {name}";
                    found.ForEach(t => Console.WriteLine(Describe(t)));
                    return null;
                default:
                    // Any other first word lands here, with no frame run.
                    return $"unknown command: {line} (commands: press, hold, release KEY...; look DX DY; wait SECONDS; click OBJECT METHOD; select OBJECT N; show OBJECT)";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException)
        {
            // Reached for a missing argument, a number that will not parse, or a dropdown missing
            // from the object. Other exception types are not caught and reach the caller.
            return $"could not run: {line}";
        }
        // Key and mouse changes queued above take effect only in this frame.
        EngineHost.RunFrame();
        return null;
    }

    /// <summary>What the status line leaves out: where an object is and what its parts hold.</summary>
    static string Describe(Transform t)
    {
        // Position and forward are world values. Each component found adds one field, so an empty
        // object gives just the name, position and forward.
        string text = $"{t.name}: pos={t.position} forward={t.forward}";
        if (t.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI label) text += $" text=\"{label.text}\"";
        if (t.GetComponent<ParticleSystem>() is ParticleSystem particles) text += $" particles={particles.particleCount}";
        if (t.GetComponent<Rigidbody>() is Rigidbody body) text += $" velocity={body.velocity}";
        // The ?. prints an empty material when the renderer has none.
        if (t.GetComponent<Renderer>() is Renderer renderer) text += $" material={renderer.material?.name}";
        if (t.GetComponent<TrailRenderer>() is TrailRenderer trail) text += $" points={trail.positionCount}";
        return text;
    }

    /// <summary>
    /// Only enabled cameras on active, non-prefab objects count, and the highest priority wins.
    /// OrderByDescending is stable, so among equal priorities the one added first wins. It gives
    /// null when no camera is live.
    /// </summary>
    public CinemachineVirtualCamera LiveCamera =>
        EngineHost.Live<CinemachineVirtualCamera>().Where(c => c.enabled).OrderByDescending(c => c.Priority).FirstOrDefault();

    /// <summary>One line: time, live camera, gun, chamber, magazine, wear, player pose, cursor, workbench.</summary>
    public string Status()
    {
        // Whatever is child 0 of GunAnch counts as the held gun. It needs one of the three fire
        // scripts, a PartDegManager, and a magazine as child 0 of its child 4, or a later line
        // throws.
        GameObject gun = GunAnch.transform.GetChild(0).gameObject;
        // The first cast gives the ?? chain a common type; the first script the gun has is used.
        MonoBehaviour fire = (MonoBehaviour)gun.GetComponent<FireNEWakm>() ?? (MonoBehaviour)gun.GetComponent<FireNEWmak>() ?? gun.GetComponent<FireNEWks>();
        // For the KS this finds "KS Tube", the only child of its anchor.
        GameObject magazine = gun.transform.GetChild(4).GetChild(0).gameObject;
        MonoBehaviour mag = (MonoBehaviour)magazine.GetComponent<MagAKM>() ?? (MonoBehaviour)magazine.GetComponent<MagMak>() ?? magazine.GetComponent<MagKS>();
        // ChamberShell, Primed and BulletList must be public fields, since Read finds no other
        // kind.
        var chamber = (GameObject)Read(fire, "ChamberShell");
        var wear = gun.GetComponent<PartDegManager>();
        // Heading is Atan2(x, z) in degrees: forward (0, 0, 1) gives 0 and (1, 0, 0) gives 90.
        // Pitch is Asin(-y), so looking down is positive.
        Vector3 heading = Player.transform.forward, view = FaceCam.transform.forward;
        // Adding 0.0 turns a rounded -0 into 0, so a slightly negative angle prints "0" and not
        // "-0".
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:F2} cam={1} gun={2} chamber={3} primed={4} mag={5} durability={6} jammed={7} pos={8} heading={9:F0} pitch={10:F0} cursor={11}/{12} workbench={13}",
            Time.time, LiveCamera?.name, gun.name, chamber == null ? "empty" : chamber.name, Read(fire, "Primed"),
            ((List<GameObject>)Read(mag, "BulletList")).Count, wear.AvgDurability, wear.Jammed, Player.transform.position,
            Math.Round(Math.Atan2(heading.x, heading.z) * 180 / Math.PI) + 0.0, Math.Round(Math.Asin(-view.y) * 180 / Math.PI) + 0.0,
            Cursor.visible ? "shown" : "hidden", Cursor.lockState, WorkBench.GetComponent<WorkBenchInteract>().InWorkBench);
    }
}
