/*
 * Drives the PlayerObjects rig through Host.RunFrame, with input set by hand and contacts sent as
 * messages, and checks what the scripts do in response. It covers walking, swinging and painting,
 * colour orbs and their rewards, the radial menu, sound zones, music tracks and lava. The
 * SceneTests constructor resets the Host before this class's constructor builds the player, so
 * each test starts from an empty scene with a fresh rig. Frames last 0.125 s, and the tests expect
 * colour slots 0, 1 and 2 to mean brown, blue and red.
 */
using System.IO;
using System.Linq;
using KrillAudio.Krilloud;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : SceneTests
{
    readonly PlayerObjects p;

    public PlayerTests() => p = new PlayerObjects();

    Transform Player => p.player.transform;

    [Fact]
    public void WalkMovesFlipsLeadsWithTheZoneAndStepsAtMostEveryQuarterSecond()
    {
        // One frame lets every script run Start before any input is set.
        Frames(1);
        Input.SetAxis("Horizontal", -1f);
        Frames(4);
        // Four frames at speed 10 × 0.125 s = 1.25 per step would reach -5, but only three steps
        // are in. Movement trails the input by one frame.
        Assert.Equal(new Vector3(-3.75f, 0f, 0f), Player.position);
        Assert.True(p.player.GetComponent<SpriteRenderer>().flipX);
        // The zone is one unit past the player on the walking side: -3.75 - 1 = -4.75.
        Assert.Equal(new Vector3(-4.75f, 0f, 0f), p.actionZone.transform.position);
        Assert.True(p.player.GetComponent<Animator>().GetBool("Correr"));
        // Two footsteps in four frames (0.5 s) fits at most one step each quarter second.
        Assert.Equal(2, p.footsteps.playCount);
        Assert.Equal(2, p.footsteps.GetIntVar("selector"));

        Input.SetAxis("Horizontal", 0f);
        Frames(2);
        // The trailing step lands in the first frame after the axis returns to zero, giving 4 ×
        // -1.25 = -5. The second frame moves nothing and plays no footstep.
        Assert.Equal(new Vector3(-5f, 0f, 0f), Player.position);
        Assert.False(p.player.GetComponent<Animator>().GetBool("Correr"));
        Assert.Equal(2, p.footsteps.playCount);

        Input.Press(KeyCode.Escape);
        Frames(1);
        // The stub only records the requested scene, so the assertion reads that record.
        Assert.Equal("Menu", SceneManager.requestedScene);
    }

    [Fact]
    public void SwingWithTheRightColourPaintsTheObject()
    {
        ObjectController crate = Paintable("Brown");
        Frames(1);
        // Start leaves every material slot on the uncoloured material.
        Assert.All(crate.GetComponent<MeshRenderer>().materials, m => Assert.Same(plain, m));
        // One colour given without using the menu leaves brown selected, which the painting below
        // relies on.
        p.controller.AddColor();

        Input.Press(KeyCode.Mouse0);
        Frames(1);
        Assert.True(p.controller.actionZone.enabled);
        Assert.True(p.player.GetComponent<Animator>().GetBool("Golpe"));
        Assert.True(p.brush.isPlaying);
        // The stub has no physics, so the zone's contact is sent by hand while the zone is
        // enabled.
        crate.gameObject.SendMessage("OnTriggerEnter", p.controller.actionZone);
        Assert.True(crate.isColored);
        Assert.Same(crate.colored, crate.GetComponent<MeshRenderer>().materials);

        Frames(1);
        // One frame (0.125 s) after the swing, the zone is off again.
        Assert.False(p.controller.actionZone.enabled);
    }

    [Fact]
    public void PaintNeedsAColourAndTheTagsColourAndStays()
    {
        ObjectController blue = Paintable("Blue");
        Frames(1);
        // With no colour at all, the hit paints nothing.
        blue.gameObject.SendMessage("OnTriggerEnter", p.controller.actionZone);
        Assert.False(blue.isColored);

        // Slot 0 holds brown, which does not match the Blue tag.
        Pick(p, 0);
        blue.gameObject.SendMessage("OnTriggerEnter", p.controller.actionZone);
        Assert.False(blue.isColored);
        Assert.All(blue.GetComponent<MeshRenderer>().materials, m => Assert.Same(plain, m));

        Pick(p, 1);
        blue.gameObject.SendMessage("OnTriggerEnter", p.controller.actionZone);
        // Once painted, the object keeps its materials and flag even when another colour is
        // applied.
        blue.ChangeColor(MyColor.Brown);
        Assert.True(blue.isColored);
        Assert.Same(blue.colored, blue.GetComponent<MeshRenderer>().materials);
    }

    [Fact]
    public void AnOrbGivesAColourPaintsItsGroupAndUnlocksTheNextSlot()
    {
        ObjectController brownAuto = Paintable("Brown"), brownByHand = Paintable("Brown"), blueAuto = Paintable("Blue");
        brownAuto.automaticColoring = blueAuto.automaticColoring = true;
        GameObject first = Orb(), second = Orb();
        // Start runs on the props, both orbs and the rig before any contact.
        Frames(1);

        first.SendMessage("OnCollisionEnter", new Collision(p.player));
        Frames(1);
        Assert.Equal(1, p.controller.GetNumColors());
        Assert.True(p.reward.isPlaying);
        // The reward selector is zero-based, so 0 stands for the first colour, while the music
        // index moves from 0 to 1.
        Assert.Equal(0, p.reward.GetIntVar("selector"));
        Assert.Equal(1, p.musica.index);
        // Only objects marked for automatic colouring whose tag names the new colour are painted;
        // the second brown and the blue one stay plain.
        Assert.True(brownAuto.isColored);
        Assert.False(brownByHand.isColored);
        Assert.False(blueAuto.isColored);
        // The orb is gone at the end of the frame because the stub applies Destroy after the
        // frame's calls.
        Assert.False(first);

        // Slot 1's image does not show its sprite until the second colour arrives.
        Assert.NotSame(p.radialMenu.buttons[1].sprite, p.radialMenu.buttons[1].imagen.sprite);
        second.SendMessage("OnCollisionEnter", new Collision(p.player));
        Frames(1);
        Assert.Equal(1, p.reward.GetIntVar("selector"));
        Assert.True(blueAuto.isColored);
        Assert.Same(p.radialMenu.buttons[1].sprite, p.radialMenu.buttons[1].imagen.sprite);
    }

    [Fact]
    public void AnOrbGivesItsColourOnceAndOnlyToThePlayer()
    {
        GameObject orb = Orb();
        Frames(1);
        // A collision with anything other than the player gives no colour.
        orb.SendMessage("OnCollisionEnter", new Collision(new GameObject("Rock")));
        Assert.Equal(0, p.controller.GetNumColors());

        orb.SendMessage("OnCollisionEnter", new Collision(p.player));
        // Two contacts in the same frame, before the orb is removed, still add only one colour.
        orb.SendMessage("OnCollisionEnter", new Collision(p.player));
        Frames(1);
        Assert.Equal(1, p.controller.GetNumColors());
        Assert.Equal(1, p.radialMenu.numOfColors);
    }

    [Fact]
    public void AddColorStopsAtSix()
    {
        Frames(1);
        // Seven calls are made, but the count stops at six. The reward selector ends at 5, the
        // zero-based index of the sixth colour, and the music index ends at 6.
        for (int i = 0; i < 7; i++)
            p.controller.AddColor();
        Assert.Equal(6, p.controller.GetNumColors());
        Assert.Equal(6, p.reward.playCount);
        Assert.Equal(5, p.reward.GetIntVar("selector"));
        Assert.Equal(6, p.musica.index);
    }

    [Fact]
    public void HoldingTheMenuKeyPicksAColourByTheMouseAngle()
    {
        Frames(1);
        Input.Press(KeyCode.Mouse1);
        Frames(1);
        // Without any colour, the menu key does not open the menu.
        Assert.False(p.menu.activeSelf);

        for (int i = 0; i < 3; i++)
        {
            p.controller.AddColor();
            // Unlocking a slot the way an orb does; Pick in SceneTests repeats these two calls.
            p.radialMenu.NewColor();
        }
        Input.Press(KeyCode.Mouse1);
        Frames(1);
        Assert.True(p.menu.activeSelf);
        // 120° falls in slot 2's sector, which runs from 90° to 150° as the sector test shows.
        Input.mousePosition = MouseAt(120f);
        Frames(1);
        Assert.True(p.radialMenu.buttons[2].selecIcon.activeSelf);
        Assert.False(p.radialMenu.buttons[0].selecIcon.activeSelf);

        StringWriter log = new StringWriter();
        TextWriter console = System.Console.Out;
        // Console output is captured because the stub's Debug.Log writes to the console.
        System.Console.SetOut(log);
        Input.Release(KeyCode.Mouse1);
        Frames(1);
        System.Console.SetOut(console);
        Assert.False(p.menu.activeSelf);
        Assert.Equal(MyColor.Red, p.controller.GetSelectedColor());
        Assert.Contains("Has seleccionado el rojo", log.ToString());
    }

    [Fact]
    public void MenuSectorsRunClockwiseFromTheTopAndHoldToUnlockedSlots()
    {
        Frames(1);
        p.radialMenu.numOfColors = 6;
        int[] slots = new[] { 25f, 35f, 95f, 155f, 215f, 275f, 335f }.Select(a =>
        {
            Input.mousePosition = MouseAt(a);
            p.radialMenu.GetCurrentMenuItem();
            return p.radialMenu.GetSelectedOption();
        }).ToArray();
        // Sectors are 60° wide and centred on multiples of 60°. 25° is still slot 0, 35° is slot
        // 1, and 335° wraps back to slot 0.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 0 }, slots);

        p.radialMenu.numOfColors = 2;
        Input.mousePosition = MouseAt(180f);
        p.radialMenu.GetCurrentMenuItem();
        // 180° would be slot 3, but with two colours the selection is held to slot 1, and only
        // that slot's icon is on.
        Assert.Equal(1, p.radialMenu.GetSelectedOption());
        Assert.Equal(new[] { false, true, false, false, false, false }, p.radialMenu.buttons.Select(b => b.selecIcon.activeSelf));
    }

    [Fact]
    public void SoundZoneSwitchesFootstepsAndAmbience()
    {
        AmbientChange zone = new GameObject("Cave").AddComponent<AmbientChange>();
        zone.changeFootsTracks = zone.changeAmbient = true;
        zone.footsTrack = 1;
        zone.ambientTrack = 3;
        zone.nColours = 1;
        Frames(1);
        // One colour meets the zone's nColours of 1.
        p.controller.AddColor();

        // The player's plain Collider stands for the player entering the zone.
        zone.gameObject.SendMessage("OnTriggerEnter", p.player.GetComponent<Collider>());
        Assert.True(Ambience.isPlaying);
        Assert.Equal(3, Ambience.GetIntVar("selector"));
        Input.SetAxis("Vertical", 1f);
        Frames(1);
        // The footstep track shows on the next step, so the player has to walk one frame.
        Assert.Equal(1, p.footsteps.GetIntVar("selector"));
    }

    [Fact]
    public void SoundZoneFlagsAreSeparateAndAmbienceNeedsEnoughColours()
    {
        AmbientChange zone = new GameObject("Beach").AddComponent<AmbientChange>();
        zone.footsTrack = 0;
        zone.changeAmbient = true;
        zone.ambientTrack = 1;
        zone.nColours = 2;
        Frames(1);
        p.controller.ChangeAmbientSound(0, 0);
        zone.gameObject.SendMessage("OnTriggerEnter", p.player.GetComponent<Collider>());
        // The zone asks for two colours and the player has none, so the ambience stays off with
        // its selector at 0.
        Assert.False(Ambience.isPlaying);
        Assert.Equal(0, Ambience.GetIntVar("selector"));

        zone.changeAmbient = false;
        zone.changeFootsTracks = true;
        // This collider belongs to another object, so the footsteps keep 2, the value the walk
        // test sees by default, rather than the zone's 0.
        zone.gameObject.SendMessage("OnTriggerEnter", new GameObject("Crab").AddComponent<Collider>());
        Input.SetAxis("Vertical", 1f);
        Frames(1);
        Assert.Equal(2, p.footsteps.GetIntVar("selector"));
    }

    [Fact]
    public void MusicPlaysItsTrackAndEachNextTrackAdvances()
    {
        GameObject g = new GameObject("Music");
        KLAudioSource source = g.AddComponent<KLAudioSource>();
        Musica music = g.AddComponent<Musica>();
        music.index = 2;
        Frames(1);
        Assert.True(source.isPlaying);
        Assert.Equal(2, source.GetIntVar("selector"));

        music.NextTrack();
        music.NextTrack();
        Assert.True(source.isPlaying);
        Assert.Equal(4, source.GetIntVar("selector"));
        // One play comes from Start and one from each NextTrack call.
        Assert.Equal(3, source.playCount);
    }

    [Fact]
    public void LavaSendsThePlayerToTheCheckpointAndFloorsABrownBlock()
    {
        Lava lava = new GameObject("Lava").AddComponent<Lava>();
        lava.box = new GameObject("Floor").AddComponent<BoxCollider>();
        lava.box.enabled = false;
        GameObject checkpoint = new GameObject("CheckPoint");
        checkpoint.AddComponent<CheckPoint>();
        Frames(1);
        Collider player = p.player.GetComponent<Collider>();

        Player.position = new Vector3(5f, 1f, 5f);
        lava.gameObject.SendMessage("OnTriggerEnter", player);
        // With no checkpoint touched yet, the player goes back to the origin.
        Assert.Equal(new Vector3(0f, 0f, 0f), Player.position);

        Player.position = new Vector3(3f, 1f, 2f);
        checkpoint.SendMessage("OnTriggerEnter", player);
        Player.position = new Vector3(9f, 0f, 9f);
        lava.gameObject.SendMessage("OnTriggerEnter", player);
        // Touching the checkpoint recorded the player's position then, (3, 1, 2).
        Assert.Equal(new Vector3(3f, 1f, 2f), Player.position);

        GameObject block = new GameObject("Block") { tag = "Brown" };
        Rigidbody body = block.AddComponent<Rigidbody>();
        BoxCollider blockCollider = block.AddComponent<BoxCollider>();
        body.velocity = new Vector3(0f, -4f, 0f);
        // A brown block that falls in is stopped and its collider turned off, and the lava's floor
        // collider is switched on.
        lava.gameObject.SendMessage("OnTriggerEnter", blockCollider);
        Assert.False(body.useGravity);
        Assert.Equal(new Vector3(0f, 0f, 0f), body.velocity);
        Assert.False(blockCollider.enabled);
        Assert.True(lava.box.enabled);
    }

    KLAudioSource Ambience => p.ambiente.GetComponent<KLAudioSource>();

    GameObject Orb()
    {
        GameObject orb = new GameObject("Orb");
        orb.AddComponent<OrbManager>().rm = p.radialMenu;
        return orb;
    }
}
