using UnityEngine;

public static partial class Scenes
{
    // The effects the game scene holds; blank placeholders stand in for their art.
    static void Effects()
    {
        var looped = Make("EfectoLoop", null, new Vector3(0, 1, 2));
        looped.AddComponent<ParticleSystem>();
        Make("Chispas", looped).AddComponent<ParticleSystem>();
        looped.AddComponent<CFX_AutoStopLoopedEffect>();
        looped.AddComponent<CFX_AutoDestructShuriken>();
        var translate = looped.AddComponent<CFX_Demo_Translate>();
        translate.speed = 1;
        translate.rotation = Vector3.up;

        var spin = Make("EfectoGiro", null, new Vector3(-3, 1, 2));
        spin.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 90, 0);
        spin.AddComponent<CFX_Demo_RandomDir>();

        Make("EfectoDireccion", null, new Vector3(3, 1, 2)).AddComponent<CFX_Demo_RandomDirectionTranslate>().speed = 0.5f;

        var center = Make("CentroGiro", null, new Vector3(0, 0, 6));
        Make("CamaraDemo", null, new Vector3(0, 2, 2)).AddComponent<CFX_Demo_RotateCamera>().rotationCenter = center.transform;

        var water = Make("Agua", null, new Vector3(0, -0.1f, 4));
        water.AddComponent<Renderer>().materials = new[] { new Material { name = "Agua" } };
        water.AddComponent<ScrollUVWater>().AnimatRate = new Vector2(0.1f, 0.05f);
    }
}
