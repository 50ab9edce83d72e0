/*
 * Checks the van in mission 1: 4.6 seconds after Alexia reaches Point28, its agent is headed for
 * VanEscape, and a tyre shot plays the crash animation, hides the Tyre, Lamp and FallingCar
 * targets, then within 1.1 seconds stops the agent and its engine audio.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class VanTests : GameTest
{
    [Fact]
    public void VanDrivesOffToTheEndOfItsRoute()
    {
        Play(1);
        Arrive("Alexia", "Point28");
        Host.Run(4.6f);
        Assert.Equal(GameObject.Find("VanEscape").transform.position, Get<NavMeshAgent>("Van").destination);
    }

    [Fact]
    public void ShotTyreCrashesTheVanAndStopsItsEngine()
    {
        Play(1);
        Arrive("Alexia", "Point28");
        Host.Run(4.6f);
        Shoot("Tyre");
        Assert.True(Get<Animation>("Van").isPlaying);
        Assert.False(Shows("Tyre") || Shows("Lamp") || Shows("FallingCar"));
        Assert.True(Get<AudioSource>("Van").isPlaying);
        Host.Run(1.1f);
        Assert.True(Get<NavMeshAgent>("Van").isStopped);
        Assert.False(Get<AudioSource>("Van").isPlaying);
    }
}
