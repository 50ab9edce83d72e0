/*
 * Checks how people behave on the example mission layout. Each case plays a mission and may add
 * extra people or terror targets through the Scenes builders, followed by one frame so their Start
 * runs. It then fakes arrivals with Arrive, aims and taps with Shoot, and advances scaled time
 * with Host.Run. Results are read from agent destinations and speeds, animator triggers and bools,
 * which objects are active, and CrossZoom's static flags. Run durations end just past the moment
 * an effect is expected, often after a check made just before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class HumanTests : GameTest
{
    private static NavMeshAgent Agent(string name) => Get<NavMeshAgent>(name);

    /// <summary>
    /// Adds an enemy named Remy that carries the bomb objects. Its Pistol holds a Bus with a
    /// Renderer so the bomb case can check the swapped material. Play must run first, because
    /// Person reads the mission layout.
    /// </summary>
    private static Human Remy()
    {
        var remy = Scenes.Person("Remy", "Enemy", new Vector3(-3, 0, 30));
        remy.Phone = new GameObject("RemyPhone");
        remy.Box = new GameObject("RemyBox");
        remy.BOMB = Scenes.Sign("BOMB");
        remy.BOMBController = Scenes.Sign("BOMBController");
        remy.EXPLOSION = Scenes.Sign("EXPLOSION");
        remy.AnotherPerson = GameObject.Find("Gunman");
        remy.Pistol = new GameObject("Bus", typeof(Renderer));
        remy.CrashedBusMaterial = new Material();
        remy.TerrorPoint = Scenes.Target("RemyPoint", "TerrorPoint", new Vector3(-12, 0, -20), true);
        Host.Run(Host.frame);
        return remy;
    }

    private static Human Killer(string name, Vector3 position)
    {
        var killer = Scenes.Person(name, "Enemy", position);
        killer.AnotherPerson = GameObject.Find("Walker");
        killer.MissionGroup = GameObject.Find("Gunman");
        // KillerKnight's target is Point9 and every other killer's is its name plus "Point", at
        // the killer's x and z = -20. For example, Scotty at (-3, 0, 30) gets ScottyPoint at (-3,
        // 0, -20).
        Scenes.Target(name == "KillerKnight" ? "Point9" : name + "Point", "TerrorPoint", new Vector3(position.x, 0, -20), true);
        Host.Run(Host.frame);
        return killer;
    }

    private static Human Bandit()
    {
        var informer = Scenes.Person("Informer", "Citizen", new Vector3(-3, 0, 30));
        Scenes.Person("Bandit", "Enemy", new Vector3(3, 0, 30)).AnotherPerson = informer.gameObject;
        Scenes.Target("BanditPoint", "TerrorPoint", new Vector3(3, 0, -20), true);
        Host.Run(Host.frame);
        return informer;
    }

    [Fact]
    public void PersonStartsForOneOfThePoints()
    {
        Play(1);
        // Play's frame has already run the Walker's Start, which is expected to have picked one of
        // the three Point positions.
        Assert.Contains(Agent("Walker").destination, Get<Human>("Walker").Points.Select(p => p.transform.position));
    }

    [Fact]
    public void ArrivingAtAPointPicksAnotherOrActsByName()
    {
        Play(1);
        Scenes.Person("GrandPa", "Citizen", new Vector3(-3, 0, 30));
        Host.Run(Host.frame);
        var before = Agent("Walker").destination;
        Arrive("Walker", "Point1");
        Assert.NotEqual(before, Agent("Walker").destination);
        Assert.Contains(Agent("Walker").destination, Get<Human>("Walker").Points.Select(p => p.transform.position));
        Arrive("GrandPa", "Point1");
        Assert.Contains("Sit", Get<Animator>("GrandPa").triggers);
    }

    [Fact]
    public void PointRulesForEnemiesInTerrorAndRunningPeople()
    {
        Play(1);
        CrossZoom.Boom = true;
        Host.Run(Host.frame);
        var walker = Agent("Walker").destination;
        Arrive("Walker", "Point2");
        // With Boom set, the Walker's destination stays the same when it arrives at a point.
        Assert.Equal(walker, Agent("Walker").destination);
        Arrive("Alexia", "Point2");
        // Alexia arriving is expected to hide her phone and make the Walker, her AnotherPerson,
        // look.
        Assert.False(Get<Human>("Alexia").Phone.activeSelf);
        Assert.Contains("Look", Get<Animator>("Walker").triggers);

        Play(1);
        // Alexia reaching Point28 starts the terror, after which the Gunman is expected to keep
        // its destination when it reaches a point.
        Arrive("Alexia", "Point28");
        var gunman = Agent("Gunman").destination;
        Arrive("Gunman", "Point2");
        Assert.Equal(gunman, Agent("Gunman").destination);
    }

    [Fact]
    public void IdlePausesWithThePhoneThenGoesOn()
    {
        Play(1);
        var remy = Remy();
        // Arriving hides Remy's phone, sets Idle and points his agent at his own position. The
        // idle should end within 5.1 s with a new point chosen, and the phone should show again
        // within one more second.
        Arrive("Remy", "Point1");
        Assert.False(remy.Phone.activeSelf);
        Assert.True(remy.animHuman.GetBool("Idle"));
        Assert.Equal(remy.transform.position, Agent("Remy").destination);
        Host.Run(5.1f);
        Assert.False(remy.animHuman.GetBool("Idle"));
        Assert.Contains(Agent("Remy").destination, remy.Points.Select(p => p.transform.position));
        Assert.False(remy.Phone.activeSelf);
        Host.Run(1f);
        Assert.True(remy.Phone.activeSelf);
    }

    [Fact]
    public void PanicRunsByNameAndAShotKills()
    {
        Play(1);
        Scenes.Person("Maya", "Citizen", new Vector3(-3, 0, 30));
        Scenes.Person("GrandPa", "Citizen", new Vector3(3, 0, 30));
        Host.Run(Host.frame);
        // The agent is disabled first so the case can check that the shot enables and stops it
        // again.
        Agent("Maya").enabled = false;
        Shoot("Maya");
        Assert.True(Agent("Maya").enabled && Agent("Maya").isStopped);
        Assert.Equal("Untagged", GameObject.Find("Maya").tag);
        Assert.Contains("Dead", Get<Animator>("Maya").triggers);
        Host.Run(2.1f);
        // 2.1 s after the shot, the dead Maya moves at 1.6 and the Walker runs at 3.2, while
        // GrandPa does not run.
        Assert.Equal(1.6f, Agent("Maya").speed);
        Assert.Equal(3.2f, Agent("Walker").speed);
        Assert.Contains("Run", Get<Animator>("Walker").triggers);
        Assert.DoesNotContain("Run", Get<Animator>("GrandPa").triggers);
    }

    [Fact]
    public void MissionThreeBombExplodesUnlessBothEnemiesAreDown()
    {
        Play(3);
        var remy = Remy();
        // Play's frame and Remy's frame add 0.04 s, so the Objective is expected between about
        // 29.94 s and 30.14 s after load. At that point the terror begins and Remy heads to his
        // terror point.
        Host.Run(29.9f);
        Assert.False(Shows("Objective"));
        Host.Run(0.2f);
        Assert.True(Shows("Objective") && CrossZoom.TerrorWillStart);
        Assert.Equal(remy.TerrorPoint.transform.position, Agent("Remy").destination);
        Arrive("Remy", "RemyPoint");
        Assert.True(remy.BOMB.activeSelf);
        // 19.1 s after the bomb shows, the Bus should carry the crashed material and the explosion
        // should show, with Failed following within 3 s more.
        Host.Run(19.1f);
        Assert.Same(remy.CrashedBusMaterial, remy.Pistol.GetComponent<Renderer>().material);
        Assert.True(remy.EXPLOSION.activeSelf);
        Host.Run(3f);
        Assert.True(Shows("Failed"));

        // Second run: with the terror started and Remy at his point, shooting the Gunman and then
        // Remy 2.1 s later should prevent the explosion and complete the mission.
        Play(3);
        remy = Remy();
        Arrive("Alexia", "Point28");
        Arrive("Remy", "RemyPoint");
        Shoot("Gunman");
        Host.Run(2.1f);
        Shoot("Remy");
        Host.Run(17f);
        Assert.False(remy.EXPLOSION.activeSelf);
        Assert.True(Shows("Completed"));
    }

    [Fact]
    public void AlexiaEscapesInTheVanAndStopsAtPoint31()
    {
        Play(1);
        var alexia = Get<Human>("Alexia");
        // Point31 sits at RunPoint2's position; arriving there should give Alexia the Terror
        // trigger and stop her agent with speed 0.
        Scenes.Target("Point31", "TerrorPoint", new Vector3(30, 0, 60), true);
        Arrive("Alexia", "Point31");
        Assert.Contains("Terror", alexia.animHuman.triggers);
        Assert.Equal(0f, Agent("Alexia").speed);

        Arrive("Alexia", "Point28");
        Assert.True(CrossZoom.TerrorWillStart);
        Assert.True(Get<AudioSource>("Van").isPlaying);
        // After Point28, Alexia should vanish between 4.4 s and 4.6 s; then the Car is enabled and
        // the three van-stop targets show.
        Host.Run(4.4f);
        Assert.True(Shows("Alexia"));
        Host.Run(0.2f);
        Assert.False(Shows("Alexia"));
        Assert.True(Get<Car>("Van").enabled);
        Assert.True(Shows("Tyre") && Shows("Lamp") && Shows("FallingCar"));
    }

    [Fact]
    public void BanditSucceedsOnlyWithTheInformerAlive()
    {
        Play(5);
        Bandit();
        // Success path: the terror is started, the Gunman is shot and the Bandit arrives.
        // Completed shows within 8.1 s and Menu loads within 5 s more.
        Arrive("Alexia", "Point28");
        Shoot("Gunman");
        Arrive("Bandit", "BanditPoint");
        Host.Run(8.1f);
        Assert.True(Shows("Completed"));
        Host.Run(5f);
        Assert.Equal("Menu", Host.scene);

        Play(5);
        var informer = Bandit();
        // Without those steps, within 5.1 s the Bandit's sound plays, the Informer dies and the
        // Bandit runs; Failed shows within 3 s more.
        Arrive("Bandit", "BanditPoint");
        Host.Run(5.1f);
        Assert.True(Get<AudioSource>("Bandit").isPlaying);
        Assert.Contains("Dead", informer.animHuman.triggers);
        Assert.Contains("Run", Get<Animator>("Bandit").triggers);
        Host.Run(3f);
        Assert.True(Shows("Failed"));
    }

    [Fact]
    public void MurdersFailTheMission()
    {
        // Each killer replays mission 1. Arriving kills the Walker and sends the killer to its
        // first run point. Only Scotty makes the Gunman run. The mission fails within 3.1 s.
        foreach (var name in new[] { "Scotty", "KillerGirl" })
        {
            Play(1);
            var killer = Killer(name, new Vector3(-3, 0, 30));
            Arrive(name, name + "Point");
            Assert.Contains("Dead", Get<Animator>("Walker").triggers);
            Assert.Equal(killer.RunPoints[0].transform.position, Agent(name).destination);
            Assert.Equal(name == "Scotty", Get<Animator>("Gunman").triggers.Contains("Run"));
            Host.Run(3.1f);
            Assert.True(Shows("Failed"));
        }
    }

    [Fact]
    public void KillerKnightKillsOnlyIfNotShotInTime()
    {
        Play(1);
        Killer("KillerKnight", new Vector3(-3, 0, 30));
        Arrive("KillerKnight", "Point9");
        Host.Run(1.6f);
        Assert.Contains("Dead", Get<Animator>("Walker").triggers);

        Play(1);
        Killer("KillerKnight", new Vector3(-3, 0, 30));
        Arrive("KillerKnight", "Point9");
        // Shooting KillerKnight right after it arrives keeps the Walker alive past 1.6 s.
        Shoot("KillerKnight");
        Host.Run(1.6f);
        Assert.DoesNotContain("Dead", Get<Animator>("Walker").triggers);
    }

    [Fact]
    public void TerrorTurnsAtTerrorPoints()
    {
        Play(1);
        var shooter = Scenes.Person("Shooter", "Citizen", new Vector3(-3, 0, 30));
        // Unparenting the Shooter makes its active state independent of People's.
        shooter.transform.parent = null;
        shooter.Pistol = Scenes.Sign("Pistol");
        shooter.TerrorPoint = Scenes.Target("ShooterPoint", "TerrorPoint", new Vector3(-3, 0, -20), true);
        var alexia2 = Scenes.Person("Alexia2", "Citizen", new Vector3(3, 0, 30));
        alexia2.MissionGroup = shooter.gameObject;
        alexia2.AnotherPerson = Scenes.Sign("Backup");
        var friend = Scenes.Person("FRIEND", "Citizen", new Vector3(9, 0, 30));
        friend.AnotherPerson = shooter.gameObject;
        Scenes.Person("Informator", "Citizen", new Vector3(-9, 0, 30));
        Scenes.Target("Point11", "TerrorPoint", new Vector3(9, 0, -20), true);
        Host.Run(Host.frame);

        // FRIEND, whose AnotherPerson is the Shooter, is expected to run to its first run point on
        // reaching Point11.
        Arrive("FRIEND", "Point11");
        Assert.Equal(friend.RunPoints[0].transform.position, Agent("FRIEND").destination);

        Arrive("Informator", "ShooterPoint");
        Assert.True(CrossZoom.TerrorWillStart);
        Assert.Contains("Dead", Get<Animator>("Informator").triggers);

        // Alexia2 at ShooterPoint should show her hidden Backup and the Shooter's Pistol, and
        // retag the Shooter from Citizen to Enemy. She also sends the Shooter to its terror point
        // with a Terror trigger and starts People's sound.
        Arrive("Alexia2", "ShooterPoint");
        Assert.True(Shows("Backup") && shooter.Pistol.activeSelf);
        Assert.Equal("Enemy", shooter.tag);
        Assert.Contains("Terror", shooter.animHuman.triggers);
        Assert.Equal(shooter.TerrorPoint.transform.position, Agent("Shooter").destination);
        Assert.True(Get<AudioSource>("People").isPlaying);
    }
}
