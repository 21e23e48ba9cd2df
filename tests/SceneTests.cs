using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and runs frames of an eighth of a second.
/// </summary>
public abstract class SceneTests
{
    protected const float Frame = 0.125f;
    protected readonly Material plain = new Material();

    protected SceneTests() => Host.Reset();

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.RunFrame(Frame);
    }

    /// <summary>
    /// An object painted by the colour its tag names, with two material slots.
    /// </summary>
    protected ObjectController Paintable(string tag)
    {
        GameObject g = new GameObject(tag) { tag = tag };
        g.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
        ObjectController oc = g.AddComponent<ObjectController>();
        oc.uncolored = plain;
        oc.colored = new[] { new Material(), new Material() };
        return oc;
    }

    /// <summary>
    /// Gives the player colours as an orb does, then picks a slot on the radial menu with the mouse.
    /// </summary>
    protected static void Pick(PlayerObjects p, int slot)
    {
        while (p.controller.GetNumColors() <= slot)
        {
            p.controller.AddColor();
            p.radialMenu.NewColor();
        }
        Input.Press(KeyCode.Mouse1);
        Frames(1);
        Input.mousePosition = MouseAt(slot * 60f);
        Frames(1);
        Input.Release(KeyCode.Mouse1);
        Frames(1);
    }

    /// <summary>
    /// The mouse at an angle clockwise from the top, around the screen centre.
    /// </summary>
    protected static Vector3 MouseAt(float degrees)
    {
        double a = degrees * System.Math.PI / 180;
        return new Vector3((float)(0.5 + 0.4 * System.Math.Sin(a)) * Screen.width, (float)(0.5 + 0.4 * System.Math.Cos(a)) * Screen.height, 0f);
    }
}
