// Does the host's part for a small scene: builds the player, one colour orb and one brown object
// from the real scripts, runs frames with set input and prints what came of it.
using System;
using UnityEngine;

// Frame length in seconds, so the 50 frames below make one second of walking.
const float frame = 0.02f;
PlayerObjects scene = new PlayerObjects();

GameObject orb = new GameObject("Orb");
orb.AddComponent<OrbManager>().rm = scene.radialMenu;

GameObject crate = new GameObject("Crate") { tag = "Brown" };
Material plain = new Material();
crate.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
ObjectController paint = crate.AddComponent<ObjectController>();
paint.uncolored = plain;
paint.colored = new[] { new Material(), new Material() };

// The first frame runs each script's Start, so the first printout shows the state Start leaves.
Host.RunFrame(frame);
Console.WriteLine($"Start: player at {scene.player.transform.position}, colours {scene.controller.GetNumColors()}, music track {scene.musica.index}");

Input.SetAxis("Horizontal", 1f);
for (int i = 0; i < 50; i++)
    Host.RunFrame(frame);
Input.SetAxis("Horizontal", 0f);
Host.RunFrame(frame);
Console.WriteLine($"Walked right for a second: player at {scene.player.transform.position}");

// Nothing simulates physics here, so the contact is delivered by hand; the orb is removed when the
// next frame ends.
orb.SendMessage("OnCollisionEnter", new Collision(scene.player));
Host.RunFrame(frame);
Console.WriteLine($"Touched the orb: colours {scene.controller.GetNumColors()}, music track {scene.musica.index}, orb gone {!orb}");

Input.Press(KeyCode.Mouse1);
Host.RunFrame(frame);
// Top centre of the screen is 0° clockwise from the top, which falls in slot 0, the brown slot
// that the crate's tag needs.
Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height, 0f);
Host.RunFrame(frame);
Input.Release(KeyCode.Mouse1);
Host.RunFrame(frame);
Console.WriteLine($"Picked slot {scene.radialMenu.GetSelectedOption()} on the menu: colour {scene.controller.GetSelectedColor()}");

Input.Press(KeyCode.Mouse0);
Host.RunFrame(frame);
// The hit is sent while the action zone is still on from the swing, before another frame could
// switch it off.
crate.SendMessage("OnTriggerEnter", scene.controller.actionZone);
Console.WriteLine($"Swung at the brown crate: coloured {paint.isColored}, shows its colours {crate.GetComponent<MeshRenderer>().materials[0] != plain}");
