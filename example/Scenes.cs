/*
 * Builds each scene in code by creating GameObjects, which add themselves to Host's object list,
 * and wiring them into the game's components. Register gives Host the scene list, with Menu at
 * index 0 and mission i at index i; all five missions share the Mission layout. Mission fills the
 * static people, points and runPoints fields that Person reads, so Person works only after a
 * mission layout has run. Place, Target and Sign are the builders underneath all of this.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Lays out in code what the scripts look up in the scenes: "Menu" and one mission layout used for
/// every mission "1".."5". The player stands at (0, 10, 0) looking along +z; the crowd is 30 m ahead.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each Mission layout sets these fields; a Menu load leaves them pointing at the previous
    /// mission's objects.
    /// </summary>
    private static GameObject people;
    private static GameObject[] points;
    private static GameObject[] runPoints;

    public static void Register()
    {
        // Clearing first lets Register run again, as each test's constructor does, without adding
        // a second copy of every scene.
        Host.scenes.Clear();
        Host.scenes.Add(("Menu", Menu));
        for (int i = 1; i <= 5; i++)
            Host.scenes.Add((i.ToString(), Mission));
    }

    private static void Menu()
    {
        var select = new GameObject("Camera", typeof(SelectMission)).GetComponent<SelectMission>();
        select.Loading = Sign("Loading");
        select.Missions = new GameObject[5];
        for (int i = 0; i < 5; i++)
            select.Missions[i] = Target((i + 1).ToString(), "Mission", new Vector3(i * 4 - 8, 0, 20), false);
        Target("Logo", "Untagged", new Vector3(0, 6, 20), true);
    }

    private static void Mission()
    {
        var camera = new GameObject("Camera", typeof(Camera), typeof(StereoController), typeof(CrossZoom), typeof(PlayerPos));
        camera.GetComponent<PlayerPos>().PlayerPoints = new[] { Place("PlayerPoint", new Vector3(0, 10, 0)) };
        var zoom = camera.GetComponent<CrossZoom>();
        zoom.Completed = Sign("Completed");
        zoom.Failed = Sign("Failed");
        zoom.TapToContinue = Sign("TapToContinue");
        zoom.Objective = Sign("Objective");
        zoom.TapToSkip = Sign("TapToSkip");
        zoom.Blood = Sign("Blood");
        zoom.Blur = Sign("Blur");
        // AIM is created active, unlike the objects made by Sign, so Status reports it as shown
        // from the start.
        zoom.AIM = new GameObject("AIM");
        zoom.blood = Sign("blood");
        zoom.dirt = Sign("dirt");
        zoom.SniperShoot = new AudioClip("SniperShoot", 2f);
        zoom.SniperLastShoot = new AudioClip("SniperLastShoot", 3f);
        zoom.Dialog = new GameObject("Dialog", typeof(AudioSource));
        zoom.Dialog.GetComponent<AudioSource>().Play();
        zoom.FallingLamp = new GameObject("FallingLamp", typeof(Animation));
        new GameObject("BlackCar3", typeof(Animator)).GetComponent<Animator>().enabled = false;
        // Person parents every human under People, so deactivating People hides all of them from
        // Find, Raycast and the frame loop.
        zoom.People = people = new GameObject("People", typeof(AudioSource));
        points = new[] { Target("Point1", "Point", new Vector3(-20, 0, -20), true), Target("Point2", "Point", new Vector3(0, 0, -20), true),
            Target("Point3", "Point", new Vector3(20, 0, -20), true) };
        // Run points have no collider, so a raycast never hits them.
        runPoints = new[] { Place("RunPoint1", new Vector3(-30, 0, 60)), Place("RunPoint2", new Vector3(30, 0, 60)) };

        var walker = Person("Walker", "Citizen", new Vector3(-6, 0, 30));
        var gunman = Person("Gunman", "Enemy", new Vector3(0, 0, 30));
        var alexia = Person("Alexia", "Enemy", new Vector3(6, 0, 30));
        alexia.Phone = new GameObject("Phone");
        alexia.AnotherPerson = walker.gameObject;
        alexia.TerrorPoint = Target("Point28", "TerrorPoint", new Vector3(12, 0, -20), true);
        alexia.MissionGroup = new GameObject("Van", typeof(NavMeshAgent), typeof(Animation), typeof(AudioSource), typeof(Car));
        alexia.MissionGroup.GetComponent<Car>().enabled = false;
        alexia.MissionGroup.GetComponent<Car>().EscapePoint = Place("VanEscape", new Vector3(60, 0, 100));
        alexia.targetVanStop = new[] { Target("Tyre", "RollerTarget", new Vector3(-10, 0, 40), false),
            Target("Lamp", "Lamp", new Vector3(10, 4, 40), false), Target("FallingCar", "FallingCar", new Vector3(14, 0, 40), false) };
        zoom.PeopleVoicesStop = new[] { walker.gameObject, gunman.gameObject, alexia.gameObject };
    }

    /// <summary>A person under People, wandering between the scene's Points.</summary>
    public static Human Person(string name, string tag, Vector3 position)
    {
        var person = Target(name, tag, position, true);
        person.AddComponent<NavMeshAgent>();
        person.AddComponent<Animator>();
        person.AddComponent<AudioSource>();
        person.transform.parent = people.transform;
        // Points and RunPoints are assigned before Human's Start, which the host calls only in the
        // next frame. This is why callers run a frame after adding people.
        var human = person.AddComponent<Human>();
        human.Points = points;
        human.RunPoints = runPoints;
        return human;
    }

    public static GameObject Target(string name, string tag, Vector3 position, bool active)
    {
        var target = Place(name, position);
        // A Target adds a sphere collider of radius 0.5 to a Place, which by itself has only a
        // name and a position.
        target.AddComponent<SphereCollider>();
        target.tag = tag;
        target.SetActive(active);
        return target;
    }

    private static GameObject Place(string name, Vector3 position)
    {
        var place = new GameObject(name);
        place.transform.position = position;
        return place;
    }

    public static GameObject Sign(string name)
    {
        var sign = new GameObject(name);
        // A sign starts hidden, so Find cannot see it until some code activates it.
        sign.SetActive(false);
        return sign;
    }
}
