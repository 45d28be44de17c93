// The start's scenes and prefabs, built in code with the game's own components, wired as the Unity scenes
// and prefabs would hold them. Art is left blank: sprites, sound clips and materials are empty placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Builds each scene's objects when it loads, and the shared prefabs, from the game's components.
/// Register hands these builders to Engine.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name becomes a character prefab in Prefabs. On the select screen only the first one
    /// starts active.
    /// </summary>
    public static readonly string[] Characters = { "Knight", "Samurai" };
    /// <summary>
    /// Each name matches a pickup prefab registered through PickupOf. The match's NetworkManager
    /// receives this list as its item names.
    /// </summary>
    static readonly string[] Pickups = { "MedicinePickup", "GrenadePickup", "TntPickup", "ProtectionPickup" };

    public static void Register()
    {
        // Prefabs is handed to Engine.Build rather than called here. The scene builders below load
        // its objects by name.
        Engine.Build(Prefabs);
        // The main menu's own scripts are not among the game's files: the scene is left empty.
        Engine.scenes["mainMenu"] = () => { };
        // These keys are the names passed to SceneManager.LoadScene, as Program does with
        // "characterSelect".
        Engine.scenes["characterSelect"] = CharacterSelect;
        Engine.scenes["roomList"] = RoomList;
        Engine.scenes["scene2"] = Match;
    }

    /// <summary>
    /// The components are attached when the object is made. Without a parent the object is a root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent) go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Creates an object that carries only T and returns that component, so callers reach the
    /// object through .gameObject or .transform.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        var button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Returns the same object so it can wrap Make inline.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static GameObject Load(string name) => (GameObject)Resources.Load(name);
    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    /// <summary>
    /// Adds the object to Resources so Load can find it by name, and returns it for chaining, as
    /// ItemOf does.
    /// </summary>
    static GameObject Prefab(GameObject go)
    {
        Resources.Add(go);
        return go;
    }

    /// <summary>
    /// GameController is made first in this scene.
    /// </summary>
    static void CharacterSelect()
    {
        Make("GameController", null, typeof(GameController));
        var canvas = Make("Canvas").transform;
        var selector = Add<CharacterSelector>("CharacterSelector");
        foreach (var character in Characters)
            selector.charactersList.Add(selector.charactersList.Count == 0 ? Make(character) : Hidden(Make(character)));
        selector.nameInput = Add<InputField>("NameInput", canvas);
        selector.connectingImage = Hidden(Make("ConnectingImage", canvas, typeof(Image)));
        // Only the Enter button is kept on the selector; Next, Previous and Exit are reachable
        // only through their clicks.
        selector.enterButton = Button("Enter", canvas, selector.GoToRoomList);
        Button("Next", canvas, selector.Next);
        Button("Previous", canvas, selector.Previous);
        Button("Exit", canvas, selector.exit);
    }

    static void RoomList()
    {
        var canvas = Make("Canvas").transform;
        var rooms = Add<RoomManager>("RoomManager");
        rooms.roomName = Add<InputField>("RoomName", canvas);
        // Every room-list button routes to ButtonEvents with an event name, such as "CreateRoom"
        // or "JoinRandomRoom".
        rooms.createRoomButton = Button("CreateRoom", canvas, () => rooms.ButtonEvents("CreateRoom"));
        Button("Refresh", canvas, () => rooms.ButtonEvents("RefreshRooms"));
        rooms.playNowButton = Button("PlayNow", canvas, () => rooms.ButtonEvents("JoinRandomRoom"));
        // PlayNow starts disabled; turning it on is up to RoomManager.
        rooms.playNowButton.interactable = false;
        Button("Exit", canvas, () => rooms.ButtonEvents("Exit"));
        // This hidden row serves as the RoomManager's template. Rows made from it are the
        // RoomInfoButtons that Program.Click matches by roomName text.
        var row = Make("RoomRow", Make("RoomList", canvas).transform, typeof(RectTransform), typeof(RoomInfoButton));
        var info = row.GetComponent<RoomInfoButton>();
        info.roomName = Label("Name", row.transform);
        info.numberOfPlayers = Label("Players", row.transform);
        info.joinButton = Add<Button>("Join", row.transform);
        rooms.roomPrefab = Hidden(row);
        rooms.loadImage = Hidden(Make("LoadImage", canvas, typeof(Image)));
    }

    static void Match()
    {
        // The MainCamera tag lets Camera.main find this camera, which Billboard turns toward.
        Make("MainCamera", null, typeof(Camera), typeof(SmoothFollow), typeof(CameraShake)).tag = "MainCamera";
        var points = Make("RespawnPoints").transform;
        var network = Add<NetworkManager>("NetworkManager");
        // Four points at the corners of a 20 by 20 square, named RespawnPoint1 to RespawnPoint4 in
        // the listed order: (-10,-10), (10,-10), (-10,10), (10,10).
        network.respawnPositions = new[] { (-10, -10), (10, -10), (-10, 10), (10, 10) }.Select((p, i) =>
        {
            var point = Make("RespawnPoint" + (i + 1), points).transform;
            point.position = new Vector3(p.Item1, 0, p.Item2);
            return point;
        }).ToArray();
        var canvas = Make("Canvas").transform;
        network.score = Label("Score", canvas);
        network.messagePanelLayoutPanel = Make("MessagePanel", canvas);
        // The message text comes from the MessageText prefab rather than being built here.
        network.messagePanelText = Load("MessageText");
        network.totalEnemies = 2;
        network.enemies.Add(Load("Enemy"));
        network.itemsName.AddRange(Pickups);
        var spawner = Add<EnemySpawner>("EnemySpawner");
        spawner.enemyPrefab = Load("Enemy");
        spawner.numberOfEnemies = 1;

        var mobileUI = Make("MobileUI", canvas);
        Make("Joystick", mobileUI.transform, typeof(Image));
        var itemsCanvas = Make("ItemsCanvas", canvas);
        // Four slots, Slot1 to Slot4, made under ItemsCanvas and handed to the ItemsController in
        // that order.
        Add<ItemsController>("ItemsController", itemsCanvas.transform).slots =
            Enumerable.Range(1, 4).Select(i => Slot("Slot" + i, itemsCanvas.transform)).ToList();

        var ranking = Add<RankingController>("RankingPanel", canvas);
        ranking.networkManager = network;
        ranking.rankingContent = Make("RankingContent", ranking.transform).transform;
        ranking.poolOfRankingButtons = Add<SimpleObjectPool>("RankingPool");
        ranking.poolOfRankingButtons.prefab = Load("RankingButton");
        // The ranking panel starts hidden; the RankingToggle button calls EnableDisableRanking.
        Hidden(ranking.gameObject);
        Button("RankingToggle", canvas, ranking.EnableDisableRanking);

        // The respawn UI holds the spawn points, items canvas, mobile UI, network manager and ad
        // manager, and starts hidden.
        var respawn = Add<RespawnController>("RespawnUI", canvas);
        respawn.cooldown = Label("Cooldown", respawn.transform);
        respawn.restartText = Label("RestartText", respawn.transform, "Tap Restart to play again");
        respawn.restartButton = Button("Restart", respawn.transform, respawn.Restart);
        respawn.spawnPoints = points.gameObject;
        respawn.itemsCanvas = itemsCanvas;
        respawn.mobileUI = mobileUI;
        respawn.networkManager = network;
        respawn.adManager = Add<AdManager>("AdManager");
        Hidden(respawn.gameObject);

        var scene = Add<SceneController>("SceneController");
        scene.respawnUI = respawn.gameObject;
        scene.mobileUI = mobileUI;
        // The loading image starts hidden, with the loading bar as its child.
        scene.loadingImage = Hidden(Make("LoadingImage", canvas, typeof(Image)));
        scene.loadingBar = Add<Slider>("LoadingBar", scene.loadingImage.transform);
        Button("BackToMenu", canvas, scene.BackToMenu);
    }

    /// <summary>
    /// A slot is an Image showing the EmptySlot sprite and a Button that calls the slot's UseItem.
    /// It has a hidden cooldown mask holding CoolDownText, and an ItemQuantity label.
    /// </summary>
    static GameObject Slot(string name, Transform parent)
    {
        var slot = Make(name, parent, typeof(Image), typeof(Button), typeof(ItemSlot));
        slot.GetComponent<Image>().sprite = new Sprite { name = "EmptySlot" };
        slot.GetComponent<Button>().onClick.AddListener(slot.GetComponent<ItemSlot>().UseItem);
        Label("CoolDownText", Hidden(Make("CoolDownMask", slot.transform, typeof(Image))).transform);
        Label("ItemQuantity", slot.transform);
        return slot;
    }

    /// <summary>
    /// Each prefab is registered before any later one that loads it by name. Explosion comes before
    /// the bombs, and SlashEffect, Projectile, Grenade and the items come before the characters.
    /// </summary>
    static void Prefabs()
    {
        Prefab(Make("SlashEffect"));
        Prefab(Make("MessageText", null, typeof(Text)));
        Prefab(Make("PopUpText", null, typeof(Text)));
        var rankingButton = Add<RankingButton>("RankingButton");
        rankingButton.nameText = Label("Name", rankingButton.transform);
        rankingButton.scoreText = Label("Score", rankingButton.transform);
        Prefab(rankingButton.gameObject);

        Prefab(Make("Explosion", null, typeof(PlayerThatInstantiate)));
        Bomb("Grenade", typeof(Rigidbody));
        Bomb("TNT");
        // Two trigger orbs with DamageDealers sit at x -1.5 and 1.5, at height 1, under a
        // RotateAround with angle 180.
        var protection = Add<RotateAround>("Protection");
        protection.angle = 180;
        for (int i = 1; i <= 2; i++)
        {
            var orb = Make("Orb" + i, protection.transform, typeof(SphereCollider), typeof(DamageDealer));
            orb.transform.position = new Vector3(i == 1 ? -1.5f : 1.5f, 1, 0);
            orb.GetComponent<SphereCollider>().isTrigger = true;
        }
        Prefab(protection.gameObject);
        // With no gravity, the shot flies straight. RangedWeapon.LaunchProjectile gives it its
        // velocity and its holder.
        var projectile = Make("Projectile", null, typeof(Rigidbody), typeof(SphereCollider), typeof(DamageDealer));
        projectile.GetComponent<Rigidbody>().useGravity = false;
        projectile.GetComponent<SphereCollider>().isTrigger = true;
        Prefab(projectile);

        // Each pickup carries its own item prefab. The cooldowns are 5 for Medicine, 3 for
        // Grenade, 3 for TNT and 6 for Protection, and Protection uses the plain Pickup component.
        PickupOf<LifePickup>("MedicinePickup", ItemOf<MedicineItem>("MedicineItem", "Medicine", 5));
        PickupOf<GrenadePickup>("GrenadePickup", ItemOf<GrenadeItem>("GrenadeItem", "Grenade", 3));
        PickupOf<TntPickup>("TntPickup", ItemOf<TntItem>("TntItem", "TNT", 3));
        PickupOf<Pickup>("ProtectionPickup", ItemOf<ProtectionItem>("ProtectionItem", "Protection", 6));

        foreach (var character in Characters) Character(character);
        EnemyPrefab();
    }

    /// <summary>
    /// The body types come first, then GrenadeController: Grenade gets a Rigidbody and TNT none.
    /// The explosion's PlayerThatInstantiate is what GrenadeController.Explode fills with the
    /// owner.
    /// </summary>
    static void Bomb(string name, params System.Type[] body)
    {
        var bomb = Make(name, null, body.Append(typeof(GrenadeController)).ToArray());
        bomb.GetComponent<GrenadeController>().explosionEffect = Load("Explosion");
        Prefab(bomb);
    }

    /// <summary>
    /// Each item prefab starts with quantity 1 and a sprite named after its item name.
    /// </summary>
    static GameObject ItemOf<T>(string name, string itemName, int coolDown) where T : Item
    {
        var item = Add<T>(name);
        item.itemName = itemName;
        item.itemImage = new Sprite { name = itemName };
        item.quantity = 1;
        item.coolDownDuration = coolDown;
        return Prefab(item.gameObject);
    }

    /// <summary>
    /// Pickups are tagged "Pickup", with a trigger sphere and a 0.5 clip on their AudioSource.
    /// </summary>
    static void PickupOf<T>(string name, GameObject item) where T : Pickup
    {
        var pickup = Make(name, null, typeof(AudioSource), typeof(SphereCollider), typeof(T));
        pickup.tag = "Pickup";
        pickup.GetComponent<AudioSource>().clip = Clip("PickupSound", 0.5f);
        pickup.GetComponent<SphereCollider>().isTrigger = true;
        pickup.GetComponent<T>().itemObject = item;
        Prefab(pickup);
    }

    /// <summary>
    /// All player components sit on one root tagged "Player", which is the tag
    /// StateController.LookForTarget searches for.
    /// </summary>
    static void Character(string name)
    {
        var player = Make(name, null, typeof(PhotonView), typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animator), typeof(AudioSource),
            typeof(PlayerController), typeof(PlayerMovementController), typeof(PlayerAttackController), typeof(PlayerHealthController),
            typeof(PlayerSoundController), typeof(PlayerInventory));
        player.tag = "Player";
        // The starting inventory has Medicine, Grenade and TNT, but no Protection item.
        player.GetComponent<PlayerInventory>().items.AddRange(new[] { Load("MedicineItem"), Load("GrenadeItem"), Load("TntItem") });
        var sound = player.GetComponent<PlayerSoundController>();
        sound.walkSound = Clip("Walk", 0.4f);
        sound.runSound = Clip("Run", 0.3f);
        sound.walkBackSound = Clip("WalkBack", 0.4f);
        sound.landingSound = Clip("Landing", 0.3f);
        sound.jumpSound = Clip("Jump", 0.3f);
        sound.lightSaberSound = Clip("LightSaber", 0.5f);
        sound.takeDamageSound = Clip("TakeDamage", 0.3f);
        sound.deadSound = Clip("Dead", 1f);

        var attack = player.GetComponent<PlayerAttackController>();
        // The sword's trigger box deals 25 damage in place of the default 10. Because its holder
        // is set to this player, DamageDealer never hurts the player holding it.
        var sword = Make("Sword", player.transform, typeof(AudioSource), typeof(LineRenderer), typeof(BoxCollider), typeof(SwordLight), typeof(DamageDealer));
        sword.transform.position = new Vector3(0.5f, 1, 0.5f);
        sword.GetComponent<AudioSource>().clip = Clip("Swing", 0.4f);
        sword.GetComponent<LineRenderer>().sharedMaterials = new[] { new Material(), new Material() };
        sword.GetComponent<BoxCollider>().isTrigger = true;
        var saber = sword.GetComponent<SwordLight>();
        saber.slashEffect = Load("SlashEffect");
        saber.startPosition = Make("SwordStart", sword.transform).transform;
        saber.endPosition = Make("SwordEnd", sword.transform).transform;
        saber.endPosition.position = new Vector3(0.5f, 2, 0.5f);
        sword.GetComponent<DamageDealer>().playerThatHoldTheWeapon = player;
        sword.GetComponent<DamageDealer>().damage = 25;
        attack.meleeWeapon = sword;

        // RangedWeapon.LaunchProjectile is a PunRPC, and the holder carries its own PhotonView to
        // receive it.
        attack.weaponHolder = Make("WeaponHolder", player.transform, typeof(PhotonView), typeof(RangedWeapon));
        var gun = attack.weaponHolder.GetComponent<RangedWeapon>();
        // The gun and the attack controller share one GunEnd transform.
        gun.gunEnd = attack._gunEnd = Make("GunEnd", attack.weaponHolder.transform).transform;
        gun.gunEnd.position = new Vector3(0, 1, 1);
        gun.projectile = Load("Projectile");
        attack._grenadeSpawn = Make("GrenadeSpawn", player.transform).transform;
        attack._grenadeSpawn.position = new Vector3(0, 1, 1);
        attack.grenade = Load("Grenade");

        var health = player.GetComponent<PlayerHealthController>();
        health.destroyOnDeath = true;
        health.defenseEffect = Hidden(Make("DefenseEffect", player.transform));
        // The billboard sits 2.5 above the player. Billboard fills HealthFill as currentHealth /
        // maxHealth and writes the name tag each frame.
        var billboard = Make("Billboard", player.transform, typeof(Billboard), typeof(PlayerNameInNetwork));
        billboard.transform.position = new Vector3(0, 2.5f, 0);
        health.healthBar = billboard.GetComponent<Billboard>();
        health.healthBar.healthFill = Add<Image>("HealthFill", billboard.transform);
        health.healthBar.nameText = Label("NameTag", billboard.transform);
        billboard.GetComponent<PlayerNameInNetwork>().photonView = player.GetComponent<PhotonView>();
        Prefab(player);
    }

    /// <summary>
    /// The enemy is tagged "Enemy" and moves at NavMesh speed 2. Its lookRange of 10 lets
    /// LookForTarget pick the nearest player within 10 units.
    /// </summary>
    static void EnemyPrefab()
    {
        var enemy = Make("Enemy", null, typeof(PhotonView), typeof(CapsuleCollider), typeof(NavMeshAgent), typeof(StateController), typeof(Enemy), typeof(NetworkUpdate));
        enemy.tag = "Enemy";
        enemy.GetComponent<NavMeshAgent>().speed = 2;
        var ai = enemy.GetComponent<StateController>();
        ai.eyes = Make("Eyes", enemy.transform).transform;
        ai.eyes.position = new Vector3(0, 0, 0.3f);
        ai.enemyStats = ScriptableObject.CreateInstance<EnemyStats>();
        ai.enemyStats.lookRange = 10;
        ai.enemyStats.name = "EnemyStats";
        var idle = ScriptableObject.CreateInstance<State>();
        var chase = ScriptableObject.CreateInstance<State>();
        idle.name = "Idle";
        chase.name = "Chase";
        // Idle does nothing, while Chase chases and then attacks. Both states share one
        // transition, so ActiveStateDecision alone picks Chase when true and Idle when false.
        // TransitionToState ignores a move to the current state.
        idle.actions = new Action[0];
        chase.actions = new Action[] { ScriptableObject.CreateInstance<ChaseAction>(), ScriptableObject.CreateInstance<AttackAction>() };
        idle.transitions = chase.transitions = new[]
        {
            new Transition { decision = ScriptableObject.CreateInstance<ActiveStateDecision>(), trueState = chase, falseState = idle }
        };
        // Each enemy starts in Idle.
        ai.currentState = idle;
        Prefab(enemy);
    }
}
