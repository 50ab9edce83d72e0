/*
 * Checks the mission menu against the saved OpLev preference: a fresh launch sets OpLev to 1, the
 * menu shows as many mission entries as OpLev holds, and only a shot aimed at a mission entry
 * shows the loading screen and loads that scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchShowsMissionOneAndOpLevShowsThatMany()
    {
        Host.Load("Menu");
        Host.Run(Host.frame);
        Assert.Equal(1, PlayerPrefs.GetInt("OpLev"));
        Assert.True(Shows("1"));
        Assert.False(Shows("2"));

        PlayerPrefs.SetInt("OpLev", 3);
        Host.Load("Menu");
        Host.Run(Host.frame);
        Assert.True(Shows("3"));
        Assert.False(Shows("4"));
    }

    [Fact]
    public void TapOnAMissionLoadsItAndTapOnAnythingElseDoesNot()
    {
        PlayerPrefs.SetInt("OpLev", 2);
        Host.Load("Menu");
        var loading = Get<SelectMission>("Camera").Loading;
        Shoot("Logo");
        Assert.Equal("Menu", Host.scene);
        Assert.False(loading.activeSelf);

        Look("2");
        Host.Run(Host.frame);
        // The camera is turned away after looking at entry 2, so this tap misses it and must leave
        // the menu and loading screen untouched.
        GameObject.Find("Camera").transform.forward = new Vector3(0, 0, -1);
        Host.Tap();
        Assert.Equal("Menu", Host.scene);
        Assert.False(loading.activeSelf);

        Shoot("2");
        Assert.True(loading.activeSelf);
        Assert.Equal(2, CrossZoom.mission);
        Assert.Equal("2", Host.scene);
    }
}
