using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The scripts share static state: each test starts from cleared PlayerPrefs and a running game.
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.pause = false;
        Scenes.Register();
    }

    protected static MainMenue Menu()
    {
        Scenes.Load(0);
        return Scenes.Find<MainMenue>();
    }

    protected static ExtraWork Level(int level)
    {
        MainMenue.LevelNo = level;
        Scenes.Load(1);
        return Scenes.Find<ExtraWork>();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(Scenes.FrameLength);
        }
    }

    protected static void PressEscape()
    {
        Input.PressKey(KeyCode.Escape);
        Frames(1);
    }

    // What the stand-ins print while the action runs: opened addresses, shown ads.
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
