/*
 * Loads the level scene through the GameTest helpers and checks, frame by frame, the start
 * position, enemy count and timer of a level, the time limit, the pause and resume on settings,
 * the end of level ten's escort and the car's back-and-forth drive. The expected numbers come from
 * the builder in Scenes: level i starts at (i, 0, -5), lasts 60 + 10i seconds and has 5 + i
 * zombies, and the zombie and the waypoints sit on fixed points.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelSetUpPlacesThePlayerAndTakesTheLevelsEntries()
    {
        ExtraWork work = Level(3);
        Transform player = work.FPSPlayerInstance.transform;
        Assert.Equal(work.PlayerPosition[3].transform.position, player.position);
        Assert.Equal(work.PlayerPosition[3].transform.eulerAngles, player.eulerAngles);
        Assert.True(work.AllLevels[3].activeSelf && work.PlayerPosition[3].activeSelf);
        // After set-up, the enemies object of level 3 must have no parent, while level 4's stays
        // under its hidden root and is not found.
        Assert.Null(GameObject.FindGameObjectsWithTag("Untagged").Single(o => o.name == "Level 3 Enemies").transform.parent);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "Level 4 Enemies");
        Assert.Equal(8, work.FPSPlayerInstance.TotalEnemies);
        // Level 3 lasts 90 s, and the wake frame in Load has already taken 0.1 s, which gives
        // 89.9.
        Assert.InRange(work.TimeInstance.totalTime, 89.8f, 90f);
        Assert.True(work.JoystickWalkRegion.activeSelf && !work.MissionPanel.activeSelf);
    }

    [Fact]
    public void EscortEndsWhenTheTargetComesNearAZombie()
    {
        ExtraWork work = Level(10);
        Assert.True(work.LookTrackPadLarg.activeSelf);
        Assert.False(work.LookTrackPadSmall.activeSelf || work.JoystickWalkRegion.activeSelf || work.RunButton.activeSelf);
        Assert.True(work.MissionPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        work.MissionPlayFunc();
        Assert.Equal(1f, Time.timeScale);
        GameObject zombie = GameObject.FindGameObjectsWithTag("Flesh")[0];
        // Hit points stay full while the car is 4 or more units from the zombie at (25, 0, 2). One
        // frame after the car comes closer, the player must be dead and the level script disabled.
        while (Vector3.Distance(work.Target.transform.position, zombie.transform.position) >= 4f)
        {
            Assert.Equal(100f, work.FPSPlayerInstance.hitPoints);
            Frames(1);
        }
        Frames(1);
        Assert.Equal(0f, work.FPSPlayerInstance.hitPoints);
        Assert.False(work.enabled);
    }

    [Fact]
    public void EscortCheckRunsOnLevelTenOnly()
    {
        ExtraWork work = Level(3);
        GameObject zombie = new GameObject("Zombie");
        zombie.tag = "Flesh";
        zombie.transform.position = work.Target.transform.position;
        Frames(2);
        Assert.Equal(100f, work.FPSPlayerInstance.hitPoints);
    }

    [Fact]
    public void TimeLimitKillsThePlayerAndStopsTheTimer()
    {
        ExtraWork work = Level(0);
        // Level 0 lasts 60 s; less 0.1 s for the wake frame and 1 s for these ten frames, 58.9 s
        // remain.
        Frames(10);
        Assert.InRange(work.TimeInstance.totalTime, 58.8f, 59f);
        work.TimeInstance.totalTime = 0.15f;
        // The timer falls from 0.15 to 0.05 and then to -0.05. The player is still alive after
        // these two frames and dies in the third.
        Frames(2);
        Assert.Equal(100f, work.FPSPlayerInstance.hitPoints);
        Frames(1);
        Assert.Equal(0f, work.FPSPlayerInstance.hitPoints);
        Assert.Equal(0f, work.TimeInstance.totalTime);
        Assert.False(work.TimeInstance.enabled);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void InGameSettingsPauseAndEscapeResumes()
    {
        ExtraWork work = Level(3);
        work.FPSPlayerInstance.PauseFunc();
        Assert.True(work.FPSPlayerInstance.SettingPanel.activeSelf && AudioListener.pause);
        Assert.Equal(0f, Time.timeScale);
        PressEscape();
        Assert.False(work.FPSPlayerInstance.SettingPanel.activeSelf || AudioListener.pause);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CarDrivesBetweenWaypointsAndTurnsAtBothEnds()
    {
        Transform car = Level(3).Target.transform;
        List<Vector3> path = new List<Vector3>();
        for (int i = 0; i < 130; i++)
        {
            Frames(1);
            path.Add(new Vector3(car.position.x, car.eulerAngles.y, 0f));
        }
        int end = path.FindIndex(p => p.x == 30f);
        int start = path.FindIndex(end, p => p.x < 1f);
        Assert.InRange(end, 1, start - 1);
        // LookAt's yaw is atan2(x, z), so heading toward +x gives 90 and heading toward -x gives
        // -90, which is kept as 270.
        Assert.All(path.Skip(1).Take(end - 1), p => Assert.Equal(90f, p.y));
        Assert.All(path.Skip(end + 1).Take(start - end - 1), p => Assert.Equal(270f, p.y));
        Assert.True(path.Last().x > 0f && path.Last().y == 90f);
    }
}
