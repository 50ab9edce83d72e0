/*
 * Test base that starts every case from a fresh install. Its constructor resets the static state
 * the cases share: the scene list, saved ints, time scale, random seed and Boom flag. Play sets
 * FirstTime and the mission, loads that scene and runs one frame so every Start has run. Look aims
 * the camera at a named object, and Shoot adds a single tap frame.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh install on the example's scenes; the engine is static, so tests run one at a time.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Random.InitState(1);
        CrossZoom.Boom = false;
    }

    protected static void Play(int mission, int firstTime = 0)
    {
        PlayerPrefs.SetInt("FirstTime", firstTime);
        CrossZoom.mission = mission;
        Host.Load(mission.ToString());
        Host.Run(Host.frame);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Shows(string name) => GameObject.Find(name) != null;

    protected static void Arrive(string person, string point) => Get<Human>(person).OnTriggerEnter(Get<Collider>(point));

    protected static void Look(string name)
    {
        var camera = GameObject.Find("Camera").transform;
        camera.forward = GameObject.Find(name).transform.position - camera.position;
    }

    protected static void Shoot(string name)
    {
        Look(name);
        Host.Tap();
    }
}
