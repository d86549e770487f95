// The host's scenes, built in code as the Unity editor would join them: "Menu", "Level1", "EndScreen".
// Level1, x to the right and y up: a pond (x 0..100, y -20..0) with the spawn at (5, -10), dry land on
// both sides (x -30..0 and 100..200, top at y 0) and open sky above; the README lists where things lie.
using UnityEngine;

public static class Scenes {
    /// <summary>
    /// Layers 2 and 4 are the slots LayerMask.layers already names "Ignore Raycast" and "Water"; 8
    /// and 9 get their names in Register, so LayerMask.GetMask can find "Player" and "Enemy" only
    /// after it has run.
    /// </summary>
    public const int IgnoreRaycastLayer = 2, WaterLayer = 4, PlayerLayer = 8, EnemyLayer = 9;

    public static void Register() {
        // GetMask skips a name it cannot find, so a lookup of these names before Register gives no
        // bit for them. Running Register again, as each test does, writes the same entries over.
        LayerMask.layers[PlayerLayer] = "Player";
        LayerMask.layers[EnemyLayer] = "Enemy";
        // Each scene is a builder that Application.LoadRequested runs after the old scene is
        // cleared. EndScreen builds nothing, so once it is loaded no object is tagged "Player".
        Application.scenes["Menu"] = () => new GameObject("StartButton").AddComponent<StartGame>();
        Application.scenes["Level1"] = Level1;
        Application.scenes["EndScreen"] = () => { };
    }

    // A box collider on the object, centred at (x, y), w by h.
    public static GameObject Box(GameObject go, float x, float y, float w, float h, bool trigger = false) {
        // The position goes on the transform before the collider exists; the collider's bounds are
        // read from the transform at each use, so a later move carries the box with it.
        go.transform.position = new Vector3(x, y);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return go;
    }

    // The player at its spawn point, with the groundCheck trigger at its feet.
    public static Player PlayerAt(float x, float y) {
        var spawn = new GameObject("Spawn");
        spawn.transform.position = new Vector3(x, y);
        // The body box is 2.5 wide and 1.9 high, so it spans y -0.95 to 0.95 around the player's
        // centre.
        var go = Box(new GameObject("Player") { tag = "Player", layer = PlayerLayer }, x, y, 2.5f, 1.9f);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Animator>();
        var player = go.AddComponent<Player>();
        player.spawn = spawn.transform;
        // The feet trigger, 2 by 0.9 and 1.5 below the centre, spans y -1.95 to -1.05, which
        // leaves a gap of 0.1 under the body box, so the feet and the body never touch each other.
        var feet = Box(new GameObject("groundCheck") { layer = IgnoreRaycastLayer }, 0, -1.5f, 2, 0.9f, true);
        // Box placed the feet while they had no parent, so (0, -1.5) becomes the local offset once
        // the parent is set: a player at (5, -10) has its feet at (5, -11.5), and they follow the
        // player.
        feet.transform.parent = go.transform;
        feet.AddComponent<GroundCheck>().parent = go;
        return player;
    }

    // An enemy: tagged "Enemy", on a layer of its own so that its sight ray does not meet itself.
    static EnemyAI Enemy(GameObject go, float w, float h) {
        go.tag = "Enemy";
        go.layer = EnemyLayer;
        // The enemy's box is centred at the prefab's origin; Instantiate later sets each copy's
        // position.
        Box(go, 0, 0, w, h).AddComponent<Animator>();
        return go.AddComponent<EnemyAI>();
    }

    /// <summary>
    /// With no gravity, the body only slows by drag: Engine.Simulate divides the velocity by 1 +
    /// drag * 0.02 each step, so a drag of 2 divides it by 1.04.
    /// </summary>
    static void Body(GameObject go, float drag) {
        var body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.drag = drag;
    }

    public static EnemySpawn Spawner(GameObject enemyType, float x, float y) {
        var go = new GameObject("EnemySpawn");
        go.transform.position = new Vector3(x, y);
        var spawner = go.AddComponent<EnemySpawn>();
        spawner.enemyType = enemyType;
        return spawner;
    }

    // The enemy prefabs, and the walker's spawner with its walk points at its own height.
    public static GameObject BullyFish() {
        // Engine.Prefab keeps the fish out of the scene, so its scripts never start and its box
        // meets nothing; only the copies a spawner makes act.
        var fish = Engine.Prefab("BullyFish");
        Enemy(fish, 3, 1.5f);
        Body(fish, 2);
        return fish;
    }

    public static GameObject Lightning() {
        var bolt = Box(Engine.Prefab("Lightning"), 0, 0, 0.5f, 1, true);
        // On the Ignore Raycast layer, with zero gravity and no drag, the bolt keeps whatever
        // velocity it is given.
        bolt.layer = IgnoreRaycastLayer;
        Body(bolt, 0);
        bolt.AddComponent<LightningScript>();
        return bolt;
    }

    public static GameObject Cloud() {
        var cloud = Engine.Prefab("Cloud");
        // One bolt prefab is made for each cloud prefab. Instantiate copies components member by
        // member, so every cloud copy's lightningBolt refers to this same bolt prefab.
        Enemy(cloud, 6, 2).lightningBolt = Lightning();
        return cloud;
    }

    public static EnemySpawn Walker(float x, float y, float left, float right) {
        var walker = Engine.Prefab("Salamander");
        Enemy(walker, 2, 1.5f);
        var spawner = Spawner(walker, x, y);
        // The walk points are scene objects of their own, outside the prefab, so they are not
        // copied with the walker.
        spawner.walkPointLeft = new GameObject("WalkPointLeft");
        spawner.walkPointLeft.transform.position = new Vector3(left, y);
        spawner.walkPointRight = new GameObject("WalkPointRight");
        spawner.walkPointRight.transform.position = new Vector3(right, y);
        spawner.speed = 5;
        return spawner;
    }

    public static GameObject Uranium(float x, float y) {
        // A 1 by 1 trigger; its SpriteRenderer and AudioSource are the parts the tests read after
        // a pickup.
        var go = Box(new GameObject("Uranium") { layer = IgnoreRaycastLayer }, x, y, 1, 1, true);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Uranium>().itemName = "Uranium";
        return go;
    }

    public static GameObject Worm(float x, float y) {
        var worm = Box(new GameObject("Worm") { layer = IgnoreRaycastLayer }, x, y, 1, 1, true);
        worm.AddComponent<WormPickup>();
        return worm;
    }

    public static BouncerFish Bouncer(Player player, float x, float y) {
        // The bouncer is a 4 by 6 trigger, so the player passes into it instead of being pushed
        // out; its speech goes to a GUIText on a separate object.
        var bouncer = Box(new GameObject("BouncerFish") { layer = IgnoreRaycastLayer }, x, y, 4, 6, true).AddComponent<BouncerFish>();
        bouncer.text = new GameObject("BouncerText").AddComponent<GUIText>();
        bouncer.player = player.gameObject;
        return bouncer;
    }

    public static GameObject InvisWall(float x, float y) {
        var wall = Box(new GameObject("InvisWall") { layer = IgnoreRaycastLayer }, x, y, 4, 6, true);
        wall.AddComponent<SpriteRenderer>();
        wall.AddComponent<InvisWall>();
        return wall;
    }

    public static GuiScript Hud(Player player) {
        var hud = new GameObject("HUD").AddComponent<GuiScript>();
        hud.uraniumsText = new GameObject("UraniumsText").AddComponent<GUIText>();
        hud.healthText = new GameObject("HealthText").AddComponent<GUIText>();
        hud.deathcount = new GameObject("DeathsText").AddComponent<GUIText>();
        hud.worm = new GameObject("WormIcon").AddComponent<GUITexture>();
        hud.playerData = player;
        return hud;
    }

    static void Level1() {
        // The water is a trigger 100 by 20 centred at (50, -10), covering x 0..100 and y -20..0,
        // so bodies pass into it and get trigger messages.
        Box(new GameObject("Water") { tag = "Water", layer = WaterLayer }, 50, -10, 100, 20, true).AddComponent<Water>();
        // PondBed's top is at -21 + 1 = -20, the pond's floor; each shore is 22 high and centred
        // at y -11, so its top is at y 0; the walls stand just outside x -30 and 200 and reach up
        // to y 42.
        Box(new GameObject("PondBed") { tag = "Floor" }, 50, -21, 100, 2);
        Box(new GameObject("LeftShore") { tag = "Floor" }, -15, -11, 30, 22);
        Box(new GameObject("Shore") { tag = "Floor" }, 150, -11, 100, 22);
        Box(new GameObject("LeftWall") { tag = "Floor" }, -35, 10, 10, 64);
        Box(new GameObject("RightWall") { tag = "Floor" }, 205, 10, 10, 64);
        var player = PlayerAt(5, -10);
        // 13 columns (x 8 to 56) by 5 rows (y -3 to -15) make 65 uranium in the pond; the rows
        // below add 15 on the right shore and 24 in the sky, 104 in all, more than the 100 the
        // tests show ending the level.
        for (int x = 8; x <= 56; x += 4)
            for (int y = -3; y >= -15; y -= 3) Uranium(x, y);
        for (int x = 104; x <= 160; x += 4) Uranium(x, 1);
        for (int x = 4; x <= 96; x += 4) Uranium(x, 10);
        Worm(30, -18);
        Bouncer(player, 66, -10);
        InvisWall(120, 3);
        Spawner(BullyFish(), 90, -10);
        Spawner(Cloud(), 150, 20);
        // The walker's box is 1.5 high, so a centre at y 0.75 puts its bottom on the shore's top
        // at y 0; it paces between x 165 and 195.
        Walker(180, 0.75f, 165, 195);
        Hud(player);
    }
}
