// One test for each thing the game does, then the rules those rest on. Each builds the few objects it
// needs with the example's own scene builders and steps the engine stand-in.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine, the input axes and the scene are static, so tests cannot run side by side; parallel
/// runs are turned off above, and each test starts from the state the constructor resets.
/// </summary>
public class GameTests {
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test: layers and scenes
    /// are named again, the scene, pending destroys and contacts are emptied, and the axes go back
    /// to 0, since values given to SetAxis persist.
    /// </summary>
    public GameTests() {
        Scenes.Register();
        Engine.Clear();
        foreach (var axis in new[] { "Horizontal", "Vertical", "Jump" }) Input.SetAxis(axis, 0);
    }

    static void Steps(int count) {
        for (int i = 0; i < count; i++) Engine.Step();
    }

    /// <summary>
    /// FindObjectsOfType over Object lists every scene GameObject and each of their components, so
    /// an object removed from the scene, or a component removed from its object, no longer counts.
    /// </summary>
    static bool InScene(UnityEngine.Object obj) => UnityEngine.Object.FindObjectsOfType<UnityEngine.Object>().Contains(obj);

    /// <summary>
    /// Single throws unless exactly one copy of that prefab is in the scene.
    /// </summary>
    static EnemyAI Clone(string prefab) => UnityEngine.Object.FindObjectsOfType<EnemyAI>().Single(enemy => enemy.name == prefab + "(Clone)");

    static void Evolve(Player player) {
        // 25 uranium are what the tests below expect to lift the player to evolution 1.
        for (int i = 0; i < 25; i++) player.addUraniums();
    }

    static void At(float x, float y, Vector3 position) {
        // xUnit's precision argument rounds both values to 2 decimal places before comparing.
        Assert.Equal(x, position.x, 2);
        Assert.Equal(y, position.y, 2);
    }

    [Fact]
    public void MenuButtonLoadsLevel1() {
        // LoadLevel only records the name; the Step below does the load at its end, clearing this
        // button's scene and building Level1.
        new GameObject("StartButton").AddComponent<StartGame>().loadGame("Level1");
        Engine.Step();
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void PlayerStartsAtItsSpawn() {
        var player = Scenes.PlayerAt(3, 4);
        // The move and the speed set before the first step are expected to be undone by the
        // player's Start, which runs at the top of that step.
        player.transform.position = new Vector3(9, 9);
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 5);
        Engine.Step();
        At(3, 4, player.transform.position);
        At(0, 0, player.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal((10, 10, 0, 0, 0), (player.getCurrHealth(), player.getMaxHealth(), player.getDeaths(), player.getUraniums(), player.evolution));
        Assert.False(player.hasWorm());
        Assert.True(player.isInWater());
        At(2.5f, 1.9f, player.GetComponent<BoxCollider2D>().size);
    }

    [Fact]
    public void ControlsPushThePlayerThroughWater() {
        var player = Scenes.PlayerAt(0, 0);
        var body = player.GetComponent<Rigidbody2D>();
        Engine.Step();
        Input.SetAxis("Horizontal", -1);
        Input.SetAxis("Vertical", 1);
        Engine.Step();
        // The first step ran Start with all axes at 0. Here a force of 80 left and up for one step
        // adds 80 * 0.02 = 1.6 on each axis, and drag 7 divides by 1 + 7 * 0.02 = 1.14, giving
        // -1.404 and 1.404; the y value shows that no gravity acts in water.
        Assert.Equal(-1.6 / 1.14, body.velocity.x, 3); // force 80, drag 7
        Assert.Equal(1.6 / 1.14, body.velocity.y, 3); // no gravity
        Assert.Equal(-1, player.transform.localScale.x);
        // At evolution 1 the expected force is 100: before + 100 * 0.02 = before + 2, then divided
        // by 1.14; the scale's x flips to 1 to face right.
        player.evolution = 1;
        Input.SetAxis("Horizontal", 1);
        float before = body.velocity.x;
        Engine.Step();
        Assert.Equal((before + 2) / 1.14, body.velocity.x, 3); // force 100
        Assert.Equal(1, player.transform.localScale.x);
    }

    [Fact]
    public void OnLandThePlayerWalksJumpsWhenGroundedFliesAtEvolutionTwoAndDiesAtEvolutionZero() {
        var player = Scenes.PlayerAt(0, 0);
        var body = player.GetComponent<Rigidbody2D>();
        Engine.Step();
        player.evolution = 1;
        // inWater and grounded are set by hand so that the step takes the land case with no floor
        // or water boxes present.
        player.inWater = false;
        player.grounded = true;
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Jump", 1);
        Engine.Step();
        Assert.Equal(1.2 / 1.04, body.velocity.x, 3); // force 60, drag 2
        // Force 2000 up against gravity 9.81 * 7 for one step: (2000 - 68.67) * 0.02 = 38.63,
        // divided by 1.04 gives about 37.14.
        Assert.Equal((2000 - 9.81 * 7) * 0.02 / 1.04, body.velocity.y, 2); // jump 2000, gravity 7
        float rising = body.velocity.y;
        Engine.Step();
        // The expected value holds only gravity and drag, so no second jump force is added on this
        // step.
        Assert.Equal((rising - 9.81 * 7 * 0.02) / 1.04, body.velocity.y, 2); // no jump off the ground

        player.evolution = 2;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 1);
        float climbing = body.velocity.y;
        Engine.Step();
        Assert.True(player.flying);
        // At evolution 2 the up axis is expected to push with 60 against gravity scale 2 under
        // drag 3: velocity plus (60 - 19.62) * 0.02, divided by 1.06.
        Assert.Equal((climbing + (60 - 9.81 * 2) * 0.02) / 1.06, body.velocity.y, 2); // drag 3, gravity 2

        player.evolution = 0;
        player.grounded = true;
        player.transform.position = new Vector3(10, 0);
        Engine.Step();
        Assert.Equal(1, player.getDeaths());
        // Evolution 0 on the ground is expected to count a death and send the player back to its
        // spawn at x 0.
        Assert.Equal(0, player.transform.position.x, 2); // back at the spawn
    }

    [Fact]
    public void GroundCheckFeelsTheFloorAndTheWater() {
        var player = Scenes.PlayerAt(0, 0);
        // The floor spans y -3 to -1: it overlaps the feet trigger (y -1.95 to -1.05) but not the
        // body, whose bottom is at -0.95, so only GroundCheck hears of it.
        var floor = Scenes.Box(new GameObject("Floor") { tag = "Floor" }, 0, -2, 10, 2);
        Engine.Step();
        Assert.True(player.grounded);
        // A disabled box drops out of Simulate's list, so the pair stops touching and the feet get
        // OnTriggerExit2D on the next step.
        floor.GetComponent<Collider2D>().enabled = false;
        Engine.Step();
        Assert.False(player.grounded);

        player.inWater = false;
        // This water spans y -2 to -1, within reach of the feet only, which shows that GroundCheck
        // alone can set inWater.
        var water = Scenes.Box(new GameObject("Water") { tag = "Water" }, 0, -1.5f, 10, 1, true); // the feet only
        Engine.Step();
        Assert.True(player.inWater);
        water.GetComponent<Collider2D>().enabled = false;
        Engine.Step();
        Assert.False(player.inWater);
    }

    [Fact]
    public void WaterSwitchesThePlayerAndEnemiesInAndOut() {
        var player = Scenes.PlayerAt(0, 0);
        // This water spans y 0.5 to 2.5: it overlaps the body, whose top is at 0.95, but not the
        // feet.
        var water = Scenes.Box(new GameObject("Water") { tag = "Water" }, 0, 1.5f, 10, 2, true); // the body, not the feet
        water.AddComponent<Water>();
        Scenes.Box(new GameObject("Pond") { tag = "Water" }, 30, 0, 10, 10, true).AddComponent<Water>();
        // The fish's copy appears at (30, 0), inside the pond box, which spans x 25..35 and y
        // -5..5.
        Scenes.Spawner(Scenes.BullyFish(), 30, 0); // 30 from the player: out of sight
        Engine.Step();
        water.GetComponent<Collider2D>().enabled = false;
        Engine.Step();
        Assert.False(player.isInWater());
        water.GetComponent<Collider2D>().enabled = true;
        Engine.Step();
        Assert.True(player.isInWater());

        var fish = Clone("BullyFish");
        var body = fish.GetComponent<Rigidbody2D>();
        Assert.Equal(0, body.velocity.y);
        // (30, 20) is above the pond's top at y 5, so the fish is out of water; within two steps
        // its vertical speed is expected to turn downward, back toward (30, 0).
        fish.transform.position = new Vector3(30, 20); // out of the pond
        Steps(2);
        Assert.True(body.velocity.y < 0); // back toward its spawn
        fish.transform.position = new Vector3(30, 0);
        Engine.Step();
        float sinking = body.velocity.y;
        Engine.Step();
        // Back in the pond, the only change expected between these steps is drag 2: the speed
        // divided by 1.04.
        Assert.Equal(sinking / 1.04, body.velocity.y, 3); // in water again: no push
    }

    [Fact]
    public void UraniumCountsOnceAndPlaysAtARandomPitch() {
        var player = Scenes.PlayerAt(0, 0);
        // The uranium's 1 by 1 box at (1, 0) overlaps the player's body, which reaches x 1.25,
        // from the first step on.
        var uranium = Scenes.Uranium(1, 0);
        var audio = uranium.GetComponent<AudioSource>();
        // The second step checks that the same uranium is not counted again.
        Steps(2);
        Assert.Equal(1, player.getUraniums());
        Assert.True(audio.isPlaying);
        // The pitch is expected to be drawn between 0.5 and 1.5 and moved off its default of 1.
        Assert.InRange(audio.pitch, 0.5f, 1.5f);
        Assert.NotEqual(1, audio.pitch);
        Assert.False(uranium.GetComponent<SpriteRenderer>().enabled);
        Assert.False(uranium.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void UraniumEvolvesThePlayerAndAHundredEndsTheLevel() {
        var player = Scenes.PlayerAt(0, 0);
        var animator = player.GetComponent<Animator>();
        Engine.Step();
        Evolve(player);
        // After 25 uranium: evolution 1, health and its maximum 20, the animator's "evolution"
        // integer 1, and a body box grown to 2.5 by 3.5.
        Assert.Equal((1, 20, 20, 1), (player.evolution, player.getCurrHealth(), player.getMaxHealth(), animator.GetInteger("evolution")));
        At(2.5f, 3.5f, player.GetComponent<BoxCollider2D>().size);
        // Reaching 65 in all is expected to give evolution 2 and 30 health.
        for (int i = 25; i < 65; i++) player.addUraniums();
        Assert.Equal((2, 30, 30, 2), (player.evolution, player.getCurrHealth(), player.getMaxHealth(), animator.GetInteger("evolution")));
        for (int i = 65; i < 100; i++) player.addUraniums();
        // The 100th uranium requests EndScreen; this step loads it at its end, and the empty
        // EndScreen leaves no object tagged Player.
        Engine.Step();
        Assert.Equal("EndScreen", Application.loadedLevelName);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void EnemyContactHurtsThenGivesImmunityAndKillsAtZero() {
        var player = Scenes.PlayerAt(0, 0);
        // A solid enemy box spanning x 11 to 13 with no script; at x 10 the player's body reaches
        // 11.25, overlapping it by 0.25, and Simulate pushes the player back 0.25, since only the
        // player has a body.
        Scenes.Box(new GameObject("Enemy") { tag = "Enemy" }, 12, 0, 2, 2);
        // Each Touch steps once apart, which ends the contact, then once overlapping, so
        // OnCollisionEnter2D, sent only for a pair that was not touching, is sent anew.
        void Touch() {
            player.transform.position = new Vector3(0, 0);
            Engine.Step();
            player.transform.position = new Vector3(10, 0);
            Engine.Step();
        }
        Engine.Step();
        Evolve(player);
        // 100 steps of 0.02 s are 2 s.
        Steps(100); // the immunity given at the start runs out
        Touch();
        // Evolution 1 left 20 health; the first hit takes 10.
        Assert.Equal(10, player.getCurrHealth());
        Touch();
        // A second touch within the immunity the first hit gave takes nothing.
        Assert.Equal(10, player.getCurrHealth());
        Steps(100);
        Touch();
        // After the immunity, the third hit takes the last 10: a death is counted, health refills
        // to 20 and the player is back at its spawn (0, 0).
        Assert.Equal((20, 1), (player.getCurrHealth(), player.getDeaths()));
        At(0, 0, player.transform.position);
    }

    [Fact]
    public void TheWormIsPickedUp() {
        var player = Scenes.PlayerAt(0, 0);
        var worm = Scenes.Worm(1, 0);
        Engine.Step();
        Assert.True(player.hasWorm());
        // A Destroy with no delay is due at the current time, so the end of the same step removes
        // it; the worm is expected gone after one step.
        Assert.False(InScene(worm));
    }

    [Fact]
    public void BouncerFishStarvesUntilFedTheWorm() {
        var player = Scenes.PlayerAt(0, 0);
        // The bouncer's trigger spans x 8 to 12; with the player at 0, its body reaching only x
        // 1.25, they do not touch.
        var bouncer = Scenes.Bouncer(player, 10, 0);
        Engine.Step();
        Assert.False(bouncer.text.enabled);
        // At 8.5 the body spans x 7.25 to 9.75 and enters the trigger.
        player.transform.position = new Vector3(8.5f, 0);
        Engine.Step();
        Assert.True(bouncer.text.enabled);
        Assert.StartsWith("Hey, kid. I'm flipping starving.", bouncer.text.text);
        // Moving back ends the overlap; Simulate sends OnTriggerExit2D for a trigger pair that
        // stopped touching.
        player.transform.position = new Vector3(0, 0);
        Engine.Step();
        Assert.False(bouncer.text.enabled);

        // With the worm, the same meeting is expected to use up the worm and give the thanks text.
        player.acquireWorm();
        player.transform.position = new Vector3(8.5f, 0);
        Engine.Step();
        Assert.True(bouncer.text.enabled);
        Assert.StartsWith("Thanks, kid. Go on through.", bouncer.text.text);
        Assert.False(player.hasWorm());
        Assert.True(InScene(bouncer));
        // 101 steps are 2.02 s; by then both the bouncer and its text object are expected to be
        // gone.
        Steps(101);
        Assert.False(InScene(bouncer.gameObject));
        Assert.False(InScene(bouncer.text));
    }

    [Fact]
    public void HudShowsThePlayersState() {
        var player = Scenes.PlayerAt(0, 0);
        var hud = Scenes.Hud(player);
        Engine.Step();
        Assert.Equal(("Uraniums: 0", "Health: 10/10", "Deaths: 0"), (hud.uraniumsText.text, hud.healthText.text, hud.deathcount.text));
        Assert.Equal(Color.black, hud.healthText.color);
        Assert.False(hud.worm.enabled);
        // The HUD is expected to pick up these changes on the next step.
        player.addUraniums();
        player.acquireWorm();
        Engine.Step();
        Assert.Equal("Uraniums: 1", hud.uraniumsText.text);
        Assert.True(hud.worm.enabled);
    }

    [Fact]
    public void SpawnerSetsTheEnemyKindByThePrefabsName() {
        Scenes.PlayerAt(0, 0);
        Scenes.Spawner(Scenes.BullyFish(), 50, 0);
        Scenes.Spawner(Scenes.Cloud(), 50, 50);
        // The kind is told apart by the prefab's name: BullyFish gets moveType 1, Salamander 2 and
        // Cloud 3; the walker's point1 is its left walk point and point2 its right.
        Scenes.Walker(-50, 0, -60, -40);
        Engine.Step();
        var fish = Clone("BullyFish");
        Assert.Equal(1, fish.moveType);
        At(50, 0, fish.spawnLocation);
        At(50, 0, fish.transform.position);
        Assert.Equal(3, Clone("Cloud").moveType);
        var walker = Clone("Salamander");
        Assert.Equal((2, 5f), (walker.moveType, walker.speed));
        At(-60, 0, walker.point1);
        At(-40, 0, walker.point2);
    }

    [Fact]
    public void BullyFishBurstsAtThePlayerItSees() {
        var player = Scenes.PlayerAt(0, 0);
        Scenes.Spawner(Scenes.BullyFish(), 10, 0);
        Engine.Step();
        var fish = Clone("BullyFish");
        var body = fish.GetComponent<Rigidbody2D>();
        // The fish at 10 sees the player at 0 on its first step and bursts with force 1500 toward
        // it: -1500 * 0.02 = -30, divided by drag 2's 1.04; its scale's x turns to -1, facing
        // left.
        Assert.Equal(-30 / 1.04, body.velocity.x, 3); // 1500, drag 2
        Assert.Equal(-1, fish.transform.localScale.x);
        Assert.False(fish.GetComponent<Animator>().GetBool("inRange"));
        float speed = body.velocity.x;
        Engine.Step();
        // The next step adds no force, only drag, as the burst comes once a second.
        Assert.Equal(speed / 1.04, body.velocity.x, 3); // once a second
        // At 6 units away, but not at 10, the fish counts the player as in range.
        fish.transform.position = new Vector3(6, 0);
        Engine.Step();
        Assert.True(fish.GetComponent<Animator>().GetBool("inRange"));
    }

    [Fact]
    public void BullyFishIsBlindBehindWallsAndGoesHomeWhenThePlayerIsFarFromItsSpawn() {
        var player = Scenes.PlayerAt(0, 0);
        // The rock, a solid 1 by 10 box at x 5, stands between the fish at 10 and the player at 0,
        // and the fish is expected not to move.
        Scenes.Box(new GameObject("Rock"), 5, 0, 1, 10);
        Scenes.Spawner(Scenes.BullyFish(), 10, 0);
        Engine.Step();
        var fish = Clone("BullyFish");
        var body = fish.GetComponent<Rigidbody2D>();
        At(0, 0, body.velocity);
        // The player at -45 is 55 from the fish's spawn at (10, 0); the fish, moved to (10, 5), is
        // expected to head straight down to its spawn with the same 1500 force: y speed -30 /
        // 1.04, x speed 0.
        player.transform.position = new Vector3(-45, 0);
        fish.transform.position = new Vector3(10, 5);
        Engine.Step();
        Assert.Equal(0, body.velocity.x);
        Assert.Equal(-30 / 1.04, body.velocity.y, 3);
    }

    [Fact]
    public void WalkerPacesBetweenItsPointsAtItsOwnHeight() {
        Scenes.PlayerAt(0, 50);
        var spawner = Scenes.Walker(0, 0, -5, 5);
        // The left point is raised to y 3, yet the walker is expected to stay at y 0.
        spawner.walkPointLeft.transform.position = new Vector3(-5, 3);
        Engine.Step();
        var walker = Clone("Salamander");
        // 5 units a second for 0.02 s is 0.1 per step.
        At(-0.1f, 0, walker.transform.position); // 5 units a second toward point1
        // Without turning, 35 more steps would carry it to -3.6; the expected x between -3.1 and
        // -2.5 shows that it turned back near -3, within 2 units of point1 at -5.
        Steps(35);
        Assert.Equal(-1, walker.transform.localScale.x); // turned within 2 units
        float x = walker.transform.position.x;
        Assert.True(x > -3.1f && x < -2.5f);
        Engine.Step();
        Assert.Equal(x + 0.1f, walker.transform.position.x, 3); // now toward point2
    }

    [Fact]
    public void CloudShootsLightningAtThePlayerWithin45Units() {
        var player = Scenes.PlayerAt(0, 0);
        // The cloud at (0, 46) is 46 from the player, just beyond 45, so no bolt comes yet; moving
        // the player to (0, 6) brings the distance to 40.
        Scenes.Spawner(Scenes.Cloud(), 0, 46);
        Engine.Step();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<LightningScript>());
        player.transform.position = new Vector3(0, 6);
        Engine.Step();
        Assert.True(Clone("Cloud").GetComponent<Animator>().GetBool("inRange"));
        var bolt = Assert.Single(UnityEngine.Object.FindObjectsOfType<LightningScript>());
        // The bolt flies down at 20 a second. A -90 degree turn about z gives z = sin(-45 degrees)
        // = -0.7071 and w = cos(-45 degrees) = 0.7071.
        At(0, -20, bolt.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(-0.7071f, bolt.transform.rotation.z, 3); // turned -90 degrees about z, to face down
        Assert.Equal(0.7071f, bolt.transform.rotation.w, 3);
        // It appears at y 45.6, 0.4 below the cloud's centre, and has not moved yet, since it was
        // made in Update, after this step's Simulate.
        At(0, 45.6f, bolt.transform.position);
        // 40 steps (0.8 s) later there is still one bolt; by 60 steps (1.2 s) a second has been
        // fired, about one a second.
        Steps(40);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<LightningScript>());
        Steps(20);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<LightningScript>().Length);
    }

    [Fact]
    public void LightningHitsThroughImmunityAndExpiresAfter20Seconds() {
        var player = Scenes.PlayerAt(0, 0);
        Engine.Step();
        Evolve(player);
        var bolt = Scenes.Lightning();
        // Copies of the prefab made straight with Instantiate: one overlapping the player's body
        // at (1, 0), one at (50, 0) touching nothing.
        var hit = UnityEngine.Object.Instantiate(bolt, new Vector3(1, 0), new Quaternion(0, 0, 0, 1));
        var miss = UnityEngine.Object.Instantiate(bolt, new Vector3(50, 0), new Quaternion(0, 0, 0, 1));
        Engine.Step();
        // The player, at 20 after Evolve and still within its starting immunity, drops to 10: the
        // bolt is expected to hit regardless.
        Assert.Equal(10, player.getCurrHealth());
        Assert.False(InScene(hit));
        // The miss outlasts 991 steps (19.82 s) and is gone after 1011 (20.22 s), matching a 20 s
        // life.
        Steps(990);
        Assert.True(InScene(miss));
        Steps(20);
        Assert.False(InScene(miss));
    }

    [Fact]
    public void InvisibleWallHidesOnlyWhileThePlayerIsInside() {
        var player = Scenes.PlayerAt(0, 0);
        // The wall trigger spans x 8 to 12 and y -3 to 3; the rock, a solid box at y 2 to 3, sits
        // inside it from the start, yet the sprite stays shown, so only the player hides it.
        var wall = Scenes.InvisWall(10, 0);
        var rock = Scenes.Box(new GameObject("Rock"), 10, 2.5f, 1, 1);
        var sprite = wall.GetComponent<SpriteRenderer>();
        Engine.Step();
        Assert.True(sprite.enabled);
        // At (10, -1.5) the player's body spans y -2.45 to -0.55, inside the wall and clear of the
        // rock.
        player.transform.position = new Vector3(10, -1.5f);
        Engine.Step();
        Assert.False(sprite.enabled);
        // The rock leaving sends the wall a trigger exit; the sprite is expected to stay hidden,
        // since the player is still inside.
        rock.transform.position = new Vector3(30, 0);
        Engine.Step();
        Assert.False(sprite.enabled);
        player.transform.position = new Vector3(0, 0);
        Engine.Step();
        Assert.True(sprite.enabled);
    }
}
