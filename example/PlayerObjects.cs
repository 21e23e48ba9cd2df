/*
 * Builds in code the player rig that a scene would otherwise hold. It makes a tagged player with
 * physics, animation, sprite, collider and a reward audio source, plus a child action zone and a
 * radial menu with six buttons. It also makes music and ambience objects, each with its own audio
 * source, and two child sources for footsteps and brush strokes. The constructor fills the
 * PlayerController's inspector fields from these objects and links the ambience back to the
 * controller. Behaviours only get Start on the next Host.RunFrame, so every field is set before
 * any script runs.
 */
using KrillAudio.Krilloud;
using UnityEngine;
using UI = UnityEngine.UI;

/// <summary>
/// The player as the scene holds it, with the objects its inspector fields point at: the action
/// zone, the radial menu, the music, the ambience and the footstep and brush sources.
/// </summary>
public class PlayerObjects
{
    public readonly GameObject player = new GameObject("Player") { tag = "Player" };
    public readonly GameObject actionZone = new GameObject("ActionZone") { tag = "Action" };
    public readonly GameObject menu = new GameObject("RadialMenu");
    public readonly PlayerController controller;
    public readonly RadialMenu radialMenu;
    public readonly Musica musica;
    public readonly Ambiente ambiente;
    public readonly KLAudioSource reward, footsteps, brush;

    public PlayerObjects()
    {
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Collider>();
        reward = player.AddComponent<KLAudioSource>();
        // Setting the parent keeps the world position, so the zone starts at the player's
        // position; the walk test expects it one unit ahead on the walking side.
        actionZone.transform.parent = player.transform;

        radialMenu = menu.AddComponent<RadialMenu>();
        // No slot is unlocked yet. Each of the six buttons gets a child select icon, which the
        // tests expect the menu to switch on for the slot under the mouse.
        radialMenu.numOfColors = 0;
        radialMenu.blankImage = new Sprite();
        for (int i = 0; i < 6; i++)
        {
            GameObject button = new GameObject("Button" + i);
            GameObject icon = new GameObject("SelectIcon" + i);
            button.transform.parent = menu.transform;
            icon.transform.parent = button.transform;
            radialMenu.buttons.Add(new MenuButton { name = "Button" + i, imagen = button.AddComponent<UI.Image>(), sprite = new Sprite(), selecIcon = icon });
        }

        GameObject music = new GameObject("Musica");
        music.AddComponent<KLAudioSource>();
        musica = music.AddComponent<Musica>();
        GameObject ambience = new GameObject("Ambiente");
        ambience.AddComponent<KLAudioSource>();
        ambiente = ambience.AddComponent<Ambiente>();

        controller = player.AddComponent<PlayerController>();
        controller.horizontalAxis = "Horizontal";
        controller.verticalAxis = "Vertical";
        controller.speed = 10f;
        controller.actionZone = actionZone.AddComponent<BoxCollider>();
        // The zone stays off until a swing turns it on.
        controller.actionZone.enabled = false;
        controller.radialMenu = menu;
        footsteps = controller.klPasos = Source("Pasos");
        brush = controller.brochazo = Source("Brochazo");
        controller.musica = musica;
        controller.ambiente = ambiente;
        ambiente.pc = controller;
    }

    KLAudioSource Source(string name)
    {
        GameObject source = new GameObject(name);
        source.transform.parent = player.transform;
        return source.AddComponent<KLAudioSource>();
    }
}
