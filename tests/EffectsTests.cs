/*
 * Checks the effect scripts in scene 2 by stepping frames at 60 per second and reading back object
 * state: the looped particle effect that stops and then is destroyed or deactivated, the spin,
 * move and orbit scripts, and the water's scrolling texture offset.
 */
using UnityEngine;
using Xunit;

public class EffectsTests
{
    /// <summary>
    /// Euclidean length, computed in double and cast back to float.
    /// </summary>
    static float Mag(Vector3 v) => (float)System.Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);

    [Fact]
    public void The_looped_effect_stops_after_its_duration_then_is_destroyed_or_only_deactivated()
    {
        Play.Open(2);
        var looped = Play.Find("EfectoLoop");
        // At 2.4 s the effect is still alive; 0.15 s later its sparks have stopped and its
        // translate script is off, and 0.6 s after that the object is destroyed, so its bool test
        // is false.
        Play.Seconds(2.4f);
        Assert.True(looped.GetComponent<ParticleSystem>().IsAlive(true));
        Play.Seconds(0.15f);
        Assert.False(Play.Get<ParticleSystem>("Chispas").isPlaying);
        Assert.False(looped.GetComponent<CFX_Demo_Translate>().enabled);
        Play.Seconds(0.6f);
        Assert.False(looped);

        Play.Open(2);
        looped = Play.Find("EfectoLoop");
        // With OnlyDeactivate set, the same timing leaves the object in the scene but inactive.
        looped.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        Play.Seconds(3.2f);
        Assert.True(looped);
        Assert.False(looped.activeSelf);
    }

    [Fact]
    public void The_motion_scripts_move_and_turn_their_objects_as_their_fields_say()
    {
        Play.Open(2);
        var spin = Play.Find("EfectoGiro").transform;
        var loop = Play.Find("EfectoLoop").transform;
        var direction = Play.Find("EfectoDireccion").transform;
        var camera = Play.Find("CamaraDemo").transform;
        var center = Play.Find("CentroGiro").transform.position;
        float yaw = spin.eulerAngles.y, cameraYaw = camera.eulerAngles.y;
        Vector3 loopStart = loop.position, directionStart = direction.position;

        Play.Seconds(1);
        // The spin is 90° per second; % 360 matches eulerAngles, which stay in [0, 360), so a
        // start of 300 expects 30.
        Assert.Equal((yaw + 90) % 360, spin.eulerAngles.y, 1);
        Assert.Equal(1, Mag(loop.position - loopStart), 2);
        Assert.Equal(0, Mag((loop.position - loopStart).normalized - loop.forward), 2);
        Assert.Equal(directionStart.x, direction.position.x, 3);
        Assert.Equal(directionStart.y, direction.position.y, 3);
        Assert.InRange(System.Math.Abs(direction.position.z - directionStart.z), 0.001f, 0.5f);
        Assert.Equal((cameraYaw + 30) % 360, camera.eulerAngles.y, 1);
        // The camera orbits CentroGiro at 30° per second, keeping the same distance to the centre
        // that the point (0, 2, 2) has.
        Assert.Equal(Mag(new Vector3(0, 2, 2) - center), Mag(camera.position - center), 3);

        // rotating is static, so it is set back before the assert; a failing assert would
        // otherwise leave a still camera for later tests.
        CFX_Demo_RotateCamera.rotating = false;
        var still = camera.position;
        Play.Seconds(1);
        CFX_Demo_RotateCamera.rotating = true;
        Assert.Equal(still, camera.position);
    }

    [Fact]
    public void The_water_offset_grows_by_its_rate_per_second()
    {
        Play.Open(2);
        var material = Play.Get<Renderer>("Agua").materials[0];
        var start = material.GetTextureOffset("_MainTex");
        Play.Seconds(2);
        var offset = material.GetTextureOffset("_MainTex");
        // Two seconds at 0.1 and 0.05 per second add 0.2 and 0.1.
        Assert.Equal(start.x + 0.2f, offset.x, 3);
        Assert.Equal(start.y + 0.1f, offset.y, 3);
    }
}
