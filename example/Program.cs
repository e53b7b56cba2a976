// The engine's part: loads the menu, then turns each typed line into a button press, a drag, a tap, the
// back key or a wait, runs a frame and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs until input ends or until Application.Quit raises quitting, which is checked before
    /// each read. Every line, whether it is done, fails or is unknown, gets one frame and a status
    /// line. Preferences reach disk only when the loop ends.
    /// </summary>
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        Scenes.Load(0);
        Console.WriteLine(Status());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Do(line.Trim());
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps an exception thrown by a script in a
                // TargetInvocationException, so the inner message is shown when there is one.
                Console.WriteLine("Not done: " + (e.InnerException ?? e).Message);
            }
            Engine.RunFrame(Scenes.FrameLength);
            Console.WriteLine(Status());
        }
        PlayerPrefs.Save();
    }

    static void Do(string line)
    {
        // Splits once: "wait 1.5" gives name "wait" and value "1.5". Later spaces stay in the
        // value, and a lone word leaves it null.
        string[] words = line.Split(' ', 2);
        string name = words[0];
        string value = words.Length > 1 ? words[1] : null;
        if (name == "Escape")
        {
            Input.PressKey(KeyCode.Escape);
            return;
        }
        if (name == "wait")
        {
            float seconds = float.Parse(value);
            // Stops within half a frame of the target so float drift adds no extra frame. For
            // "wait 0.3" this loop runs three frames (waited 0, 0.1, 0.2), and Main's loop then
            // runs one more.
            for (float waited = 0f; waited < seconds - Scenes.FrameLength / 2; waited += Scenes.FrameLength)
            {
                Engine.RunFrame(Scenes.FrameLength);
            }
            return;
        }
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // Scripts are tried in scene order, and the first with a matching public method
            // declared on its own type wins; DeclaredOnly keeps inherited engine methods out.
            // Every parameter gets the same value converted to its type, so a one-int method given
            // "2" receives 2, and a method with no parameters ignores the value.
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method != null)
            {
                method.Invoke(script, method.GetParameters().Select(p => Convert.ChangeType(value, p.ParameterType)).ToArray());
                return;
            }
            // Without such a method, a public field holding a Slider or Toggle is set. A field of
            // any other type is passed over and the search goes on to the next script.
            object field = script.GetType().GetField(name)?.GetValue(script);
            if (field is Slider slider)
            {
                slider.value = float.Parse(value);
                return;
            }
            if (field is Toggle toggle)
            {
                toggle.isOn = bool.Parse(value);
                return;
            }
        }
        Console.WriteLine("Unknown: " + name);
    }

    static string Status()
    {
        List<string> parts = new List<string>();
        parts.AddRange(UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name)
            .Where(n => n.EndsWith("Panel") || n.EndsWith("Popup")));
        MainMenue menu = Scenes.Find<MainMenue>();
        if (menu != null)
        {
            parts.AddRange(MenuStatus(menu));
        }
        ExtraWork work = Scenes.Find<ExtraWork>();
        if (work != null)
        {
            parts.Add("level " + MainMenue.LevelNo + " | hp " + work.FPSPlayerInstance.hitPoints + " | time " + work.TimeInstance.totalTime.ToString("F1")
                + " | timeScale " + Time.timeScale + " | car " + work.Target.transform.position);
        }
        return string.Join(" | ", parts);
    }

    static IEnumerable<string> MenuStatus(MainMenue menu)
    {
        yield return "coins " + menu.CoinsText[0].text;
        if (menu.LoadingPanel.activeSelf)
        {
            yield return "loading " + menu.LoadingText.text;
        }
        if (menu.StorePanel.activeSelf)
        {
            int i = menu.WeaponIndex;
            yield return "weapon " + menu.WeaponsArray[i].name + " (" + menu.WeaponPrices[i] + ")"
                + (menu.Lock[i].activeSelf ? " locked" : "") + (menu.BuyButton.activeSelf ? " Buy" : "")
                + ", bullets " + menu.BulletsSlider.value + ", ammo " + menu.AmmoSlider.value + ", speed " + menu.SpeedSlider.value;
        }
        if (menu.LevelManagerPanel.activeSelf)
        {
            yield return "level " + MainMenue.LevelNo + (menu.PlayButton.activeSelf ? "" : " (Play hidden)")
                + ", open levels " + menu.LevelLocks.Count(levelLock => !levelLock.activeSelf);
        }
        if (menu.SettingPanel.activeSelf)
        {
            yield return "music " + menu.MusicSlider.value + ", sound " + menu.SoundSlider.value
                + ", sensitivity " + menu.SensitivitySlider.value + ", auto-fire " + menu.AutomaticFiringToggle.isOn;
        }
        if (menu.VaultPanel.activeSelf)
        {
            // A weapon counts as owned when its UnEquipe button is hidden. WeaponNames and
            // UnEquipeButtons share indexes because the builder sizes the buttons from
            // WeaponNames.
            yield return "owned " + string.Join(", ", Scenes.WeaponNames.Where((w, i) => !menu.UnEquipeButtons[i].activeSelf))
                + ", equipped " + PlayerPrefs.GetString("CurrentWeapon");
        }
    }
}
