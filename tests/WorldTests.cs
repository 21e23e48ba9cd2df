/*
 * Builds single world props next to the player rig and checks how each one reacts once painted and
 * touched, hit by the action zone or entered by the player. The props are fire, plant, door,
 * teleport, bridge, box, raft, balloon, totem, camera zones, menu and cursor. Nothing simulates
 * physics, so Hit and Touch deliver swings and contacts as messages. Pick selects a colour through
 * the radial menu, where slots 0, 1 and 2 stand for brown, blue and red. Paint is mostly applied
 * with ChangeColor directly, and timed steps are checked by counting 0.125 s frames.
 */
using KrillAudio.Krilloud;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : SceneTests
{
    readonly PlayerObjects p;

    public WorldTests() => p = new PlayerObjects();

    Transform Player => p.player.transform;

    /// <summary>
    /// Stands for a swing that reaches g: the action zone's collider enters g's trigger.
    /// </summary>
    void Hit(GameObject g) => g.SendMessage("OnTriggerEnter", p.controller.actionZone);

    /// <summary>
    /// Stands for the player's body touching g, with message naming the collision callback.
    /// </summary>
    void Touch(GameObject g, string message) => g.SendMessage(message, new Collision(p.player));

    [Fact]
    public void FireLightsOnlyWithRedSelected()
    {
        GameObject brazier = new GameObject("Brazier") { tag = "Red" };
        Animator anim = brazier.AddComponent<Animator>();
        Fire fire = brazier.AddComponent<Fire>();
        Frames(1);
        Pick(p, 1);
        // Slot 1 is blue, so the red brazier stays unlit.
        Hit(brazier);
        Assert.False(fire.isColored);

        Pick(p, 2);
        Hit(brazier);
        Assert.True(fire.isColored);
        Assert.True(anim.GetBool("Fire"));
    }

    [Fact]
    public void PlantGoesWhenItItsFireAndItsGroundAreColoured()
    {
        GameObject model = new GameObject("PlantModel");
        ObjectController plant = Paintable("Green"), ground = Paintable("Brown");
        plant.transform.parent = model.transform;
        Plant script = plant.gameObject.AddComponent<Plant>();
        script.ground = ground.gameObject;
        script.fire = new GameObject("Fire");
        Fire fire = script.fire.AddComponent<Fire>();
        Frames(1);
        plant.ChangeColor(MyColor.Green);
        fire.isColored = true;
        Hit(plant.gameObject);
        // The ground is not painted, so 16 frames (2 s) pass without the plant going.
        Frames(16);
        Assert.True(model);

        ground.ChangeColor(MyColor.Brown);
        Hit(plant.gameObject);
        // Nine frames (1.125 s) after the hit the model is still there, and on the tenth (1.25 s)
        // it is gone. The plant goes with it because the stub destroys children along with their
        // parent.
        Frames(9);
        Assert.True(model);
        Frames(1);
        Assert.False(model);
        Assert.False(plant.gameObject);
    }

    [Fact]
    public void ColouredDoorOpensOnceWhenTouched()
    {
        ObjectController door = Paintable("Brown");
        Animator anim = door.gameObject.AddComponent<Animator>();
        KLAudioSource sound = door.gameObject.AddComponent<KLAudioSource>();
        GameObject teleport = door.gameObject.AddComponent<Door>().teleport = new GameObject("Teleport");
        teleport.SetActive(false);
        Frames(1);
        // An uncoloured door ignores the touch.
        Touch(door.gameObject, "OnCollisionStay");
        Assert.False(anim.GetBool("Open"));
        Assert.False(teleport.activeSelf);

        door.ChangeColor(MyColor.Brown);
        Touch(door.gameObject, "OnCollisionStay");
        Frames(1);
        // The touch repeated a frame later must not restart the opening, so the sound plays once.
        Touch(door.gameObject, "OnCollisionStay");
        Assert.True(anim.GetBool("Open"));
        Assert.True(teleport.activeSelf);
        Assert.Equal(1, sound.playCount);
    }

    [Fact]
    public void TeleportMovesThePlayerAndSetsTheFootsteps()
    {
        Teleport teleport = new GameObject("Teleport").AddComponent<Teleport>();
        teleport.targetPosition = new Vector3(50f, 2f, 7f);
        teleport.tipoPasos = 3;
        Frames(1);
        teleport.gameObject.SendMessage("OnTriggerEnter", p.player.GetComponent<Collider>());
        Assert.Equal(new Vector3(50f, 2f, 7f), Player.position);
        Input.SetAxis("Vertical", 1f);
        Frames(1);
        // The footstep track shows on the next step, so the player has to walk one frame.
        Assert.Equal(3, p.footsteps.GetIntVar("selector"));
    }

    [Fact]
    public void BridgeRisesOnceColoured()
    {
        ObjectController bridge = Paintable("Brown");
        Animator anim = bridge.gameObject.AddComponent<Animator>();
        bridge.gameObject.AddComponent<Puente>();
        Frames(2);
        Assert.False(anim.GetBool("Active"));

        bridge.ChangeColor(MyColor.Brown);
        Frames(1);
        Assert.True(anim.GetBool("Active"));
        // Clearing the flag by hand and running a frame checks that the bridge sets it once, not
        // every frame.
        anim.SetBool("Active", false);
        Frames(1);
        Assert.False(anim.GetBool("Active"));
    }

    [Fact]
    public void BoxFreesWhenColouredAndTouchedAndScrapesWhileMoving()
    {
        ObjectController box = Paintable("Brown");
        Rigidbody body = box.gameObject.AddComponent<Rigidbody>();
        body.isKinematic = true;
        box.gameObject.AddComponent<BoxCollider>();
        KLAudioSource scrape = box.gameObject.AddComponent<KLAudioSource>();
        box.gameObject.AddComponent<Box>();
        Frames(1);
        // Touched while uncoloured, the box stays kinematic.
        Touch(box.gameObject, "OnCollisionStay");
        Frames(1);
        Assert.True(body.isKinematic);

        box.ChangeColor(MyColor.Brown);
        Touch(box.gameObject, "OnCollisionStay");
        Frames(1);
        Assert.False(body.isKinematic);
        body.velocity = new Vector3(1f, 0f, 0f);
        Frames(16);
        // Sixteen frames (2 s) of movement give two scrape starts, and the scrape is still
        // playing.
        Assert.Equal(2, scrape.playCount);
        Assert.True(scrape.isPlaying);

        body.velocity = new Vector3(0f, 0f, 0f);
        // With the box at rest and the contact ended, the scrape stops, but the box stays free.
        Touch(box.gameObject, "OnCollisionExit");
        Frames(1);
        Assert.False(scrape.isPlaying);
        Assert.False(body.isKinematic);
    }

    [Fact]
    public void RaftFerriesThePlayerToTheIslandAndBack()
    {
        ObjectController raft = Raft(out Transform root);
        Frames(1);
        // Pick(p, 1) gives the player two colours, which the raft needs as the next test shows.
        Pick(p, 1);
        raft.ChangeColor(MyColor.Brown);
        Player.position = new Vector3(85f, 3f, 10f);
        Touch(raft.gameObject, "OnCollisionEnter");
        Frames(4);
        // Four frames after boarding, the player is 12.2 along x from 85, and y stays at 3.
        Assert.Equal(97.2f, Player.position.x, 3);
        Assert.Equal(3f, Player.position.y);

        Frames(80);
        // After 80 more frames (10 s), the root is at 223 with the player 5 units past it at 228,
        // and the raft has turned to 180°.
        Assert.Equal(223f, root.position.x);
        Assert.Equal(new Vector3(228f, 3f, 10f), Player.position);
        Assert.Equal(180f, root.eulerAngles.y);

        Touch(raft.gameObject, "OnCollisionEnter");
        Frames(80);
        // Back at 89.7, the player is 5 units on the other side at 84.7. The yaw is 0 because the
        // stub's Rotate takes angles modulo 360: 180 + 180 = 360 gives 0.
        Assert.Equal(89.7f, root.position.x);
        Assert.Equal(84.7f, Player.position.x, 3);
        Assert.Equal(0f, root.eulerAngles.y);
    }

    [Fact]
    public void RaftWaitsForItsPaintAndTwoColours()
    {
        ObjectController painted = Raft(out Transform paintedRoot), bare = Raft(out Transform bareRoot);
        Frames(1);
        Pick(p, 0);
        painted.ChangeColor(MyColor.Brown);
        Touch(painted.gameObject, "OnCollisionEnter");
        // With only one colour, the painted raft stays at 89.7 for 8 frames.
        Frames(8);
        Assert.Equal(89.7f, paintedRoot.position.x);

        Pick(p, 1);
        Touch(bare.gameObject, "OnCollisionEnter");
        Frames(8);
        // With two colours but no paint, the second raft stays put as well.
        Assert.Equal(89.7f, bareRoot.position.x);
    }

    [Fact]
    public void BalloonFliesThePlayerWhenFireBasketAndOtherBalloonAreColoured()
    {
        GameObject balloon = new GameObject("Balloon");
        balloon.transform.position = new Vector3(0f, 2f, 300f);
        Balloon script = balloon.AddComponent<Balloon>();
        ObjectController basket = Paintable("Brown"), other = Paintable("Blue");
        basket.transform.parent = balloon.transform;
        script.basket = basket.gameObject;
        script.otherBalloon = other.gameObject;
        script.fire = new GameObject("Fire");
        Fire fire = script.fire.AddComponent<Fire>();
        Frames(1);
        basket.ChangeColor(MyColor.Brown);
        other.ChangeColor(MyColor.Blue);
        balloon.SendMessage("OnTriggerStay", p.player.GetComponent<Collider>());
        Frames(1);
        // The basket and the other balloon are coloured, but the fire is not, so the balloon stays
        // where it was.
        Assert.Equal(new Vector3(0f, 2f, 300f), balloon.transform.position);

        fire.isColored = true;
        balloon.SendMessage("OnTriggerStay", p.player.GetComponent<Collider>());
        Frames(1);
        Assert.NotEqual(new Vector3(0f, 2f, 300f), basket.transform.position);
        // Once the balloon leaves, the player rides one unit above the basket.
        Assert.Equal(basket.transform.position + new Vector3(0f, 1f, 0f), Player.position);

        Frames(50);
        // After 50 more frames (6.25 s), the balloon has moved (20, 80, 14) from its start, and
        // the player sits (7, 5, 15) from it.
        Assert.Equal(new Vector3(20f, 82f, 314f), balloon.transform.position);
        Assert.Equal(new Vector3(27f, 87f, 329f), Player.position);
    }

    [Fact]
    public void TotemTakesBlueThenRedThenBrownAndRevealsTheOrb()
    {
        GameObject totem = new GameObject("Totem");
        Totem script = totem.AddComponent<Totem>();
        script.uncolored = new[] { plain };
        script.orb = new GameObject("Orb");
        script.totemSystem = totem.AddComponent<ParticleSystem>();
        MeshRenderer[] parts = new MeshRenderer[3];
        Material[][] colours = new Material[3][];
        for (int i = 0; i < 3; i++)
        {
            parts[i] = new GameObject("Part" + i).AddComponent<MeshRenderer>();
            parts[i].materials = colours[i] = new[] { new Material() };
        }
        script.firstPart = parts[0].gameObject;
        script.secondPart = parts[1].gameObject;
        script.thirdPart = parts[2].gameObject;
        Frames(1);
        Assert.All(parts, r => Assert.Same(plain, r.materials[0]));
        Assert.False(script.orb.activeSelf);

        // Red, then blue, then brown: only blue matches the first part, so parts 1 and 2 stay
        // plain.
        Pick(p, 2);
        Hit(totem);
        Pick(p, 1);
        Hit(totem);
        Pick(p, 0);
        Hit(totem);
        Assert.Same(colours[0], parts[0].materials);
        Assert.Same(plain, parts[1].materials[0]);
        Assert.Same(plain, parts[2].materials[0]);

        // Red now fits part 1 and brown fits part 2, which completes the totem.
        Pick(p, 2);
        Hit(totem);
        Pick(p, 0);
        Hit(totem);
        Assert.Same(colours[1], parts[1].materials);
        Assert.Same(colours[2], parts[2].materials);
        Assert.True(script.totemSystem.isPlaying);
        Assert.True(script.orb.activeSelf);
        Frames(1);
        // The totem object is removed at the end of the next frame.
        Assert.False(totem);
    }

    [Fact]
    public void CameraFollowsAndZonesShiftItInTurn()
    {
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(1f, 2f, 3f);
        CameraFollow follow = new GameObject("FollowCamera").AddComponent<CameraFollow>();
        follow.target = target;
        follow.offset = new Vector3(0f, 5f, -10f);
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        CameraEffect zone = new GameObject("CameraZone").AddComponent<CameraEffect>();
        zone.offset = new Vector3(0f, 0f, 4f);
        Frames(1);
        // The follow camera sits at the target plus its offset: (1, 2, 3) + (0, 5, -10) = (1, 7,
        // -7).
        Assert.Equal(new Vector3(1f, 7f, -7f), follow.transform.position);

        Collider player = p.player.GetComponent<Collider>();
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        // A second entry without an exit leaves the main camera shifted only once, at (0, 0, 4).
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal(new Vector3(0f, 0f, 4f), camera.transform.position);
        zone.gameObject.SendMessage("OnTriggerExit", player);
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        // After an exit and a new entry, the camera is back at the origin.
        Assert.Equal(new Vector3(0f, 0f, 0f), camera.transform.position);
    }

    [Fact]
    public void MenuLoadsScenesAndEscapeQuits()
    {
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.Game();
        // The stub records build index 1 for Game and the scene names for the other two calls.
        Assert.Equal(1, SceneManager.requestedScene);
        menu.menu();
        Assert.Equal("Menu", SceneManager.requestedScene);
        menu.Creditos();
        Assert.Equal("Credits", SceneManager.requestedScene);
        Input.Press(KeyCode.Escape);
        Frames(1);
        // Escape only sets the stub's quit flag.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ClickableObjectsShowTheExitCursor()
    {
        MouseButtonScript button = new GameObject("Exit") { tag = "clickTag" }.AddComponent<MouseButtonScript>();
        button.defaultTexture = new Texture2D();
        button.exitTexture = new Texture2D();
        button.gameObject.SendMessage("OnMouseEnter");
        Assert.Same(button.exitTexture, Cursor.current);
        button.gameObject.SendMessage("OnMouseExit");
        Assert.Same(button.defaultTexture, Cursor.current);
        // Without the click tag, entering keeps the default cursor.
        button.gameObject.tag = "Untagged";
        button.gameObject.SendMessage("OnMouseEnter");
        Assert.Same(button.defaultTexture, Cursor.current);
    }

    ObjectController Raft(out Transform root)
    {
        root = new GameObject("RaftRoot").transform;
        // 89.7 is the shore the raft tests expect the root to start from and come back to.
        root.position = new Vector3(89.7f, 0f, 10f);
        ObjectController raft = Paintable("Brown");
        raft.transform.parent = root;
        raft.gameObject.AddComponent<Raft>();
        return raft;
    }
}
