/*
 * Drives mission scenes with Play, Arrive, Shoot and Host.Run and checks the results: the briefing
 * dialog and the skip offered on replays, what a shot does by target, the reload sound, and the
 * timed verdicts that fail or complete a mission, update OpLev and load the next scene or the
 * menu. CrossZoom keeps static counters, a Boom flag and the mission number across steps, so tests
 * set or read them directly.
 */
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    private static AudioSource Dialog => Get<AudioSource>("Dialog");

    [Fact]
    public void PlayerStartsAtTheFirstPlayerPoint()
    {
        Play(1);
        Assert.Equal(new Vector3(0, 10, 0), GameObject.Find("Camera").transform.position);
    }

    [Fact]
    public void FirstPlayKeepsTheBriefingAndAReplayOffersASkipFirst()
    {
        // EnemyCount starts at 4 so the assertion below proves that starting a mission resets it
        // to 0.
        CrossZoom.EnemyCount = 4;
        Play(1);
        Assert.Equal(30f, Get<Camera>("Camera").fieldOfView);
        Assert.Equal(1f, Get<StereoController>("Camera").matchByZoom);
        Assert.Equal(1f, Get<StereoController>("Camera").matchMonoFOV);
        Assert.Equal(0, CrossZoom.EnemyCount);
        Assert.True(Dialog.isPlaying);

        // In the replay case, time runs at 0.001 while TapToSkip shows. The dialog starts only
        // after 6.8 to 7.2 seconds of host time, and normal speed comes back at the same point.
        Play(1, 1);
        Assert.False(Dialog.isPlaying);
        Assert.Equal(0.001f, Time.timeScale);
        Assert.True(Shows("TapToSkip"));
        Host.Run(6.8f);
        Assert.False(Dialog.isPlaying);
        Host.Run(0.4f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Dialog.isPlaying);
        Assert.False(Shows("TapToSkip"));
    }

    [Fact]
    public void SkipFastForwardsThenResumesOrMutesTheBriefing()
    {
        Play(1, 1);
        // Tapping the skip shows Blur and runs time at 100. After 2.1 seconds the briefing resumes
        // at second 131 of the dialog.
        Host.Tap();
        Assert.True(Shows("Blur"));
        Assert.Equal(100f, Time.timeScale);
        Host.Run(2.1f);
        Assert.False(Shows("Blur"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(131f, Dialog.time);
        Assert.True(Dialog.isPlaying);

        // The same skip in mission 3 leaves the dialog playing at volume 0.
        Play(3, 1);
        Host.Tap();
        Host.Run(0.6f);
        Assert.Equal(0f, Dialog.volume);
        Assert.True(Dialog.isPlaying);
    }

    [Fact]
    public void ShotAtAnEnemyKillsAndCounts()
    {
        Play(1);
        Get<AudioSource>("Walker").Play();
        Shoot("Gunman");
        var zoom = Get<CrossZoom>("Camera");
        Assert.Same(zoom.SniperShoot, Get<AudioSource>("Camera").clip);
        Assert.True(Get<AudioSource>("Camera").isPlaying);
        Assert.False(Get<AudioSource>("Walker").isPlaying);
        Assert.Equal(1, CrossZoom.EnemyCount);
        Assert.Contains("Dead", Get<Animator>("Gunman").triggers);
        Assert.True(GameObject.Find("blood(Clone)").transform.position.z < 30f);
    }

    [Fact]
    public void ShotsResolveByWhatTheyHit()
    {
        Play(2);
        Shoot("Walker");
        Assert.Equal(1, CrossZoom.CitizenCount);
        // Each 2.1 second run lets the previous shot finish resolving before the next Shoot,
        // because a shot fired earlier is ignored.
        Host.Run(2.1f);

        var alexia = Get<Human>("Alexia");
        // All of Alexia's targetVanStop objects are activated before the lamp shot. FallingCar is
        // hidden after the lamp falls, so index 2 is activated again before FallingCar is shot.
        foreach (var target in alexia.targetVanStop)
            target.SetActive(true);
        Shoot("Lamp");
        Assert.True(Get<Animation>("FallingLamp").isPlaying);
        Assert.True(Get<CrossZoom>("Camera").LampIsFallen);
        Assert.False(Shows("FallingCar"));
        Host.Run(2.1f);

        alexia.targetVanStop[2].SetActive(true);
        Shoot("FallingCar");
        Assert.True(Get<Animator>("BlackCar3").enabled);
        Host.Run(2.1f);

        Shoot("Point1");
        Assert.True(Shows("dirt(Clone)"));
    }

    [Fact]
    public void NoNewShotWhileOneResolvesAndTheSixthReloads()
    {
        Play(5);
        Arrive("Alexia", "Point28");
        var zoom = Get<CrossZoom>("Camera");
        Shoot("Gunman");
        // Walker is shot while the Gunman shot still resolves, so CitizenCount stays 0.
        Shoot("Walker");
        Assert.Equal(0, CrossZoom.CitizenCount);
        // Shots 2 to 7 are each fired 3.1 seconds apart. Only the sixth uses SniperLastShoot, and
        // the seventh is back to SniperShoot.
        for (int shot = 2; shot <= 7; shot++)
        {
            Host.Run(3.1f);
            Shoot("Point2");
            Assert.Same(shot == 6 ? zoom.SniperLastShoot : zoom.SniperShoot, Get<AudioSource>("Camera").clip);
        }
    }

    [Fact]
    public void WastedOpeningShotFailsMissionOneOnceTerrorStarted()
    {
        Play(1);
        Arrive("Alexia", "Point28");
        // A missed opening shot after Alexia reaches Point28 shows Blood within 1.6 seconds and
        // Failed 3 seconds later.
        Shoot("Point1");
        Host.Run(1.6f);
        Assert.True(Shows("Blood"));
        Host.Run(3f);
        Assert.True(Shows("Failed"));
    }

    [Fact]
    public void RightCountWithTerrorCompletesAndLoadsTheNextMission()
    {
        // With OpLev at 1, the kill raises it to 2 within 9.1 seconds. Completed shows 3 seconds
        // later, and scene 2 loads 5 seconds after that.
        PlayerPrefs.SetInt("OpLev", 1);
        Play(1);
        Arrive("Alexia", "Point28");
        Shoot("Gunman");
        Host.Run(2.1f);
        Assert.Contains("Run", Get<Animator>("Walker").triggers);
        Assert.True(Get<AudioSource>("People").isPlaying);
        Assert.False(Dialog.isPlaying);
        Host.Run(7f);
        Assert.Equal(2, PlayerPrefs.GetInt("OpLev"));
        Host.Run(3f);
        Assert.True(Shows("Completed"));
        Host.Run(5f);
        Assert.Equal("2", Host.scene);
        Assert.Equal(2, CrossZoom.mission);
    }

    [Fact]
    public void ReplayingAnEarlierMissionKeepsOpLev()
    {
        // OpLev is already above the finished mission, so it stays 3 while scene 2 still loads.
        PlayerPrefs.SetInt("OpLev", 3);
        Play(1);
        Arrive("Alexia", "Point28");
        Shoot("Gunman");
        Host.Run(17.2f);
        Assert.Equal(3, PlayerPrefs.GetInt("OpLev"));
        Assert.Equal("2", Host.scene);
    }

    [Fact]
    public void WrongCountFailsAfterTheMissionsWaitThenGoesToMenu()
    {
        Play(2);
        Arrive("Alexia", "Point28");
        // One Gunman kill is the wrong count for mission 2. AIM flashes at about 17.9 seconds,
        // then Failed and TapToContinue show, and the menu loads.
        Shoot("Gunman");
        Host.Run(17.9f);
        Assert.True(Shows("AIM"));
        Host.Run(0.2f);
        Assert.False(Shows("AIM"));
        Host.Run(3f);
        Assert.True(Shows("Failed"));
        Host.Run(2.1f);
        Assert.True(Shows("TapToContinue"));
        Host.Run(5f);
        Assert.Equal("Menu", Host.scene);
    }

    [Fact]
    public void MissionFiveOnlyFailsOnACitizen()
    {
        Play(5);
        Arrive("Alexia", "Point28");
        // A miss in mission 5 gives no verdict within 20 seconds, but hitting Walker fails it
        // within 12.1 seconds.
        Shoot("Point1");
        Host.Run(20f);
        Assert.False(Shows("Failed") || Shows("Completed"));

        Play(5);
        Arrive("Alexia", "Point28");
        Shoot("Walker");
        Host.Run(12.1f);
        Assert.True(Shows("Failed"));
    }

    [Fact]
    public void TapAfterGameOverReloadsTheLevel()
    {
        Play(4);
        Shoot("Gunman");
        Host.Run(12.1f);
        Assert.True(Shows("Failed"));
        // After Failed, a tap reloads scene 4, and the new scene no longer shows Failed.
        Host.Tap();
        Assert.Equal("4", Host.scene);
        Assert.False(Shows("Failed"));
    }

    [Fact]
    public void ExplosionStartsThePanicAndTheVerdictOnce()
    {
        Play(1);
        // Raising the static Boom flag is consumed on the next frame: the flag is cleared, the
        // crowd audio and Run triggers start, and Failed follows within 10.1 seconds.
        CrossZoom.Boom = true;
        Host.Run(Host.frame);
        Assert.False(CrossZoom.Boom);
        Assert.True(Get<AudioSource>("People").isPlaying);
        Assert.Contains("Run", Get<Animator>("Gunman").triggers);
        Host.Run(10.1f);
        Assert.True(Shows("Failed"));
    }
}
