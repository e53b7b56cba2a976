/*
 * Exercises the main menu through its public methods and fields, using helpers from GameTest to
 * build the menu, advance frames, press Escape and collect printed text. Most tests seed or read
 * PlayerPrefs, call menu methods in the order a player would, and then check which panels are
 * active and what was saved. Store, coin and level checks rely on the defaults seen here: 200
 * coins, weapon 0 owned, and two levels unlocked.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartUpRestoresSavedProgress()
    {
        // The seeded keys are read at start-up, so they must be set before Menu() builds the menu.
        PlayerPrefs.SetInt("PlayerCoins", 500);
        PlayerPrefs.SetInt("Shotgun", 1);
        PlayerPrefs.SetInt("LevelCompletes", 5);
        PlayerPrefs.SetFloat("MusicValue", 0.3f);
        PlayerPrefs.SetFloat("SoundValue", 0.6f);
        PlayerPrefs.SetFloat("GameSensitivityFinal", 2f);
        PlayerPrefs.SetInt("AutomaticFiringbool", 0);
        PlayerPrefs.SetString("CurrentWeapon", "MP5");
        PlayerPrefs.SetInt("PlaymodeStore", 1);
        MainMenue menu = Menu();
        Assert.All(menu.CoinsText, text => Assert.Equal("500", text.text));
        // Shotgun set to 1 marks weapon 1 as owned, so its unequip button is hidden and its
        // rotation script is flagged as bought; weapon 2 is not owned and keeps its button.
        Assert.False(menu.UnEquipeButtons[1].activeSelf);
        Assert.True(menu.WeaponsArray[1].GetComponent<WeaponsRotation>().Buy);
        Assert.True(menu.UnEquipeButtons[2].activeSelf);
        // With LevelCompletes at 5, the lock at index 5 is cleared and the lock at index 6 stays,
        // so locks up to the completed count are opened.
        Assert.False(menu.LevelLocks[5].activeSelf);
        Assert.True(menu.LevelLocks[6].activeSelf);
        Assert.Equal(0.3f, menu.SoundMusicAudioSource[0].volume);
        Assert.Equal(0.6f, menu.SoundSlider.value);
        Assert.Equal(2f, menu.SensitivitySlider.value);
        Assert.False(menu.AutomaticFiringToggle.isOn);
        // "MP5" was saved before start-up, yet start-up leaves "M1911" as the current weapon.
        Assert.Equal("M1911", PlayerPrefs.GetString("CurrentWeapon"));
        // PlaymodeStore at 1 opens the store instead of the main panel, and the flag is cleared to
        // 0 so the next start opens the main panel again.
        Assert.True(menu.StorePanel.activeSelf && !menu.MainPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("PlaymodeStore"));
    }

    [Fact]
    public void StartUpWithNothingSavedGivesTheDefaults()
    {
        MainMenue menu = Menu();
        Assert.Equal("200", menu.CoinsText[0].text);
        Assert.False(menu.UnEquipeButtons[0].activeSelf);
        Assert.True(menu.UnEquipeButtons[1].activeSelf);
        // With nothing saved, exactly two level locks are inactive.
        Assert.Equal(2, menu.LevelLocks.Count(levelLock => !levelLock.activeSelf));
        Assert.True(menu.MainPanel.activeSelf && menu.AutomaticFiringToggle.isOn);
    }

    [Fact]
    public void MenuNavigationWalksBack()
    {
        MainMenue menu = Menu();
        menu.PlayFunc("MainPanelPlay");
        Assert.True(menu.LevelManagerPanel.activeSelf && !menu.MainPanel.activeSelf);
        // Leaving the level manager shows a video ad along with the navigation back.
        Assert.Contains("Ad shown: video", Printed(() => menu.BackFunc("LevelManagerBack")));
        Assert.True(menu.MainPanel.activeSelf && !menu.LevelManagerPanel.activeSelf);
        // From the main panel, Escape opens the quit panel instead of going back.
        PressEscape();
        Assert.True(menu.QuitPanel.activeSelf && !menu.MainPanel.activeSelf);
    }

    [Fact]
    public void EscapeWalksBackThroughThePanels()
    {
        MainMenue menu = Menu();
        // The store is opened with argument 1 and settings are opened on top of it, so each Escape
        // below should undo one step: settings, then store to level manager, then level manager to
        // main.
        menu.StorePanelFunc(1);
        menu.SettingPanelFunc();
        PressEscape();
        Assert.True(menu.StorePanel.activeSelf && !menu.SettingPanel.activeSelf);
        PressEscape();
        Assert.True(menu.LevelManagerPanel.activeSelf && !menu.StorePanel.activeSelf);
        PressEscape();
        Assert.True(menu.MainPanel.activeSelf && !menu.LevelManagerPanel.activeSelf);
        // One more frame after reaching the main panel must not open the quit panel, which shows
        // the last Escape moved back only one step.
        Frames(1);
        Assert.False(menu.QuitPanel.activeSelf);
    }

    [Fact]
    public void LevelSelectionStartsTheChosenLevel()
    {
        MainMenue menu = Menu();
        menu.PlayFunc("MainPanelPlay");
        // Level 12 is locked with the default progress, so the lock handler hides the play button
        // until an unlocked level such as 3 is chosen.
        menu.LevelsFunc(12);
        menu.LevelLockFunc();
        Assert.False(menu.PlayButton.activeSelf);
        menu.LevelsFunc(3);
        Assert.True(menu.PlayButton.activeSelf);
        string printed = Printed(() => menu.PlayFunc("LevelManagerPanelPlay"));
        Assert.Contains("Ad shown: video", printed);
        Assert.Contains("Banner hidden", printed);
        // After two frames the loading bar shows 33 % and the slider sits between 0.33 and 0.34.
        Frames(2);
        Assert.True(menu.LoadingPanel.activeSelf);
        Assert.Equal("33 %", menu.LoadingText.text);
        Assert.InRange(menu.Sliderbar.value, 0.33f, 0.34f);
        // Four more frames let loading finish; the chosen level number is stored in the static
        // LevelNo and that level's object is active in the loaded scene.
        Frames(4);
        Assert.Equal(3, MainMenue.LevelNo);
        Assert.True(Scenes.Find<ExtraWork>().AllLevels[3].activeSelf);
    }

    [Fact]
    public void StorePlayLoadsTheLevelFromTheStore()
    {
        MainMenue menu = Menu();
        menu.StorePanelFunc(1);
        // Playing from the store skips level selection and loads level index 0.
        menu.PlayFunc("StorePanelPlay");
        Assert.True(menu.LoadingPanel.activeSelf && !menu.StorePanel.activeSelf);
        Frames(6);
        Assert.True(Scenes.Find<ExtraWork>().AllLevels[0].activeSelf);
    }

    [Fact]
    public void BuyingAWeaponUnlocksItAndTakesItsPrice()
    {
        MainMenue menu = Menu();
        menu.StorePanelFunc(1);
        // Argument 1 steps the store to the next weapon; index 1 is not owned, so its lock and buy
        // button show, and the ammo slider takes the y value of its info entry.
        menu.StoreBuyingFunc(1);
        Assert.True(menu.Lock[1].activeSelf && menu.BuyButton.activeSelf && menu.WeaponsArray[1].activeSelf);
        Assert.Equal(menu.WeaponInfoValues[1].y, menu.AmmoSlider.value);
        // Argument 3 buys the shown weapon.
        menu.StoreBuyingFunc(3);
        Assert.False(menu.Lock[1].activeSelf || menu.BuyButton.activeSelf);
        // 200 starting coins minus a price of 150 leaves 50, and the purchase is saved under the
        // weapon's key.
        Assert.Equal(50, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Shotgun"));
        Assert.Equal("50", menu.CoinsText[1].text);
    }

    [Fact]
    public void StoreWrapsRoundAndRefusesWhatItShouldNotSell()
    {
        MainMenue menu = Menu();
        // Argument 2 steps back; from index 0 it wraps to 6, the last weapon.
        menu.StoreBuyingFunc(2);
        Assert.Equal(6, menu.WeaponIndex);
        menu.StoreBuyingFunc(3);
        Assert.True(menu.DonotEnoughCoinsPanel.activeSelf);
        Assert.Equal(200, menu.Coins);
        // Stepping forward from 6 wraps to 0, and buying weapon 0, which is owned by default,
        // costs nothing.
        menu.StoreBuyingFunc(1);
        Assert.Equal(0, menu.WeaponIndex);
        menu.StoreBuyingFunc(3);
        Assert.Equal(200, menu.Coins);
        // CoinsBuying(100f) adds 100 coins, giving 300; buying weapon 1 for 150 leaves 150, and
        // the second buy charges nothing because the weapon is already owned.
        menu.CoinsBuying(100f);
        menu.StoreBuyingFunc(1);
        menu.StoreBuyingFunc(3);
        menu.StoreBuyingFunc(3);
        Assert.Equal(150, menu.Coins);
    }

    [Fact]
    public void VaultShowsAnUnequipedWeaponInTheStore()
    {
        MainMenue menu = Menu();
        menu.VaultFunc();
        // Opening an unowned weapon from the vault shows the unequiped panel; going to the store
        // from there opens the store on that weapon, still locked.
        menu.UnEquipedWeaponsFunc(4);
        Assert.True(menu.UnEquipedPanel.activeSelf);
        menu.StoreUnEquipedPanelFunc();
        Assert.True(menu.StorePanel.activeSelf && !menu.VaultPanel.activeSelf);
        Assert.Equal(4, menu.WeaponIndex);
        Assert.True(menu.WeaponsArray[4].activeSelf && menu.Lock[4].activeSelf);
    }

    [Fact]
    public void EquipingTurnsTheButtonGreenAndSavesTheWeapon()
    {
        MainMenue menu = Menu();
        // Equipping 2 after 0 turns button 2 green and resets button 0 to white, so only the last
        // equipped button is highlighted; index 2 saves "MP5".
        menu.EquipedWeaponsFunc(0);
        menu.EquipedWeaponsFunc(2);
        Color[] colors = menu.EquipeButtons.Select(button => button.GetComponent<Button>().image.color).ToArray();
        Assert.Equal(new Color(0, 255, 0), colors[2]);
        Assert.Equal(new Color(255, 255, 255), colors[0]);
        Assert.Equal("MP5", PlayerPrefs.GetString("CurrentWeapon"));
    }

    [Fact]
    public void SettingsSetAndSaveTheSlidersWhileOpen()
    {
        MainMenue menu = Menu();
        // Moving the music slider while settings are closed does not change the volume after a
        // frame.
        menu.MusicSlider.value = 0.2f;
        Frames(1);
        Assert.Equal(1f, menu.SoundMusicAudioSource[0].volume);
        menu.PlayFunc("MainPanelPlay");
        menu.SettingPanelFunc();
        menu.SoundSlider.value = 0.7f;
        // A sensitivity slider at 0 is saved as 1 once settings are open.
        menu.SensitivitySlider.value = 0f;
        menu.AutomaticFiringToggle.isOn = false;
        menu.AutomaticFiringToggleFunc();
        Frames(1);
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("MusicValue"));
        Assert.Equal(0.7f, menu.SoundMusicAudioSource[1].volume);
        Assert.Equal(1f, PlayerPrefs.GetFloat("GameSensitivityFinal"));
        Assert.Equal(0, PlayerPrefs.GetInt("AutomaticFiringbool"));
        // Settings were opened from the level manager, so going back returns there.
        menu.BackFunc("SettingPanelBack");
        Assert.True(menu.LevelManagerPanel.activeSelf && !menu.SettingPanel.activeSelf);
    }

    [Fact]
    public void ResetKeepsTheCoinsAndDefaultsRestoreTheSettings()
    {
        PlayerPrefs.SetInt("PlayerCoins", 700);
        PlayerPrefs.SetInt("Sniper", 1);
        PlayerPrefs.SetInt("LevelCompletes", 9);
        MainMenue menu = Menu();
        // DefaultSliderValues puts sensitivity back to 4.
        menu.SensitivitySlider.value = 8f;
        menu.DefaultSliderValues();
        Assert.Equal(4f, menu.SensitivitySlider.value);
        menu.SoundSlider.value = 0.1f;
        // Reset clears weapons and level progress but keeps the coins, shows weapon 5's unequip
        // button again, and puts the sound slider back to 1.
        menu.ResetFunc();
        Assert.Equal(new[] { 0, 0, 700 }, new[] { PlayerPrefs.GetInt("Sniper"), PlayerPrefs.GetInt("LevelCompletes"), PlayerPrefs.GetInt("PlayerCoins") });
        Assert.True(menu.UnEquipeButtons[5].activeSelf);
        Assert.Equal(1f, menu.SoundSlider.value);
    }

    [Fact]
    public void InAppPanelReturnsWhereItWasOpenedAndCreditsPurchases()
    {
        MainMenue menu = Menu();
        // The argument passed when the in-app panel opens decides where InAppBack returns: the
        // main panel here, the store below.
        menu.InAppPanelFunc("MainMenueInApp");
        menu.BackFunc("InAppBack");
        Assert.True(menu.MainPanel.activeSelf && !menu.InAppPanel.activeSelf);
        menu.StorePanelFunc(1);
        menu.InAppPanelFunc("StorePanelInApp");
        Assert.True(menu.InAppPanel.activeSelf && !menu.StorePanel.activeSelf);
        // 1.49 credits 5000 coins, so the default 200 becomes 5200.
        menu.CoinsBuying(1.49f);
        Assert.Equal("5200", menu.CoinsText[0].text);
        menu.BackFunc("InAppBack");
        Assert.True(menu.StorePanel.activeSelf && !menu.InAppPanel.activeSelf);
    }

    [Fact]
    public void EachPriceCreditsItsPurchase()
    {
        MainMenue menu = Menu();
        // Together these add 30100 to the default 200: the 100 price gives 100, so 1.99 and 2.99
        // give 30000 between them.
        menu.CoinsBuying(1.99f);
        menu.CoinsBuying(2.99f);
        menu.CoinsBuying(100f);
        Assert.Equal(30300, PlayerPrefs.GetInt("PlayerCoins"));
        // 1.98 sets AdsRemove and 5 sets LevelCompletes to 20.
        menu.CoinsBuying(1.98f);
        menu.CoinsBuying(5f);
        Assert.Equal(new[] { 1, 20 }, new[] { PlayerPrefs.GetInt("AdsRemove"), PlayerPrefs.GetInt("LevelCompletes") });
    }

    [Fact]
    public void RewardedVideosPayThreeTimesThenWait()
    {
        MainMenue menu = Menu();
        string printed = Printed(() =>
        {
            // Four requests are made in one frame; only three show an ad and pay, raising coins
            // from 200 to 500.
            for (int i = 0; i < 4; i++)
            {
                menu.ShowUnityVideoAsRewarded();
            }
        });
        Assert.Equal(3, printed.Split("Ad shown: rewardedVideo").Length - 1);
        Assert.Equal(500, menu.Coins);
        // After the third reward the delay is set to 900, and a request made a frame later shows
        // the network error panel and pays nothing.
        Assert.Equal(900f, menu.delayInUnityRewarded);
        Frames(1);
        menu.ShowUnityVideoAsRewarded();
        Assert.True(menu.NetworkError.activeSelf);
        Assert.Equal(500, menu.Coins);
        menu.OkNetworkErroFunc();
        Assert.False(menu.NetworkError.activeSelf);
    }

    [Fact]
    public void QuitAsksGoesBackWithAnAdAndQuits()
    {
        MainMenue menu = Menu();
        menu.Coins = 300;
        // Argument 1 opens the quit panel and pauses audio, 2 goes back to the main panel with a
        // rewarded ad, and 3 quits.
        menu.QuitFunc(1);
        Assert.True(menu.QuitPanel.activeSelf && AudioListener.pause);
        Assert.Contains("Ad shown: rewardedVideo", Printed(() => menu.QuitFunc(2)));
        Assert.True(menu.MainPanel.activeSelf && !menu.QuitPanel.activeSelf);
        PlayerPrefs.SetInt("AdsRemove", 1);
        // Once AdsRemove is 1, going back from quit prints nothing, so no ad is shown.
        Assert.Equal("", Printed(() => menu.QuitFunc(2)));
        bool quit = false;
        Action quitting = () => quit = true;
        // The handler is removed right after quitting so it cannot affect other tests; quitting
        // also saves the 300 coins.
        Application.quitting += quitting;
        menu.QuitFunc(3);
        Application.quitting -= quitting;
        Assert.True(quit);
        Assert.Equal(300, PlayerPrefs.GetInt("PlayerCoins"));
    }

    [Fact]
    public void LinksOpenTheirAddressesAndPromotionsOpenAndClose()
    {
        MainMenue menu = Menu();
        GamePromtionScript promotions = Scenes.Find<GamePromtionScript>();
        string printed = Printed(() =>
        {
            menu.RateUsFunc();
            menu.MoreGamesFunc();
            menu.AdvertismentButton("https://example.com/ad");
            promotions.GamePromtionsURLFunc(1);
        });
        Assert.Contains("Opening https://play.google.com/store/apps/details?id=", printed);
        Assert.Contains("Opening https://play.google.com/store/apps/developer?id=", printed);
        Assert.Contains("Opening https://example.com/ad", printed);
        Assert.Contains("Opening " + promotions.GamePromotionsLinks[1], printed);
        // The promotion panel opens and closes through these two methods.
        menu.GamePromtionsFunc();
        Assert.True(menu.GamePromotionPanel.activeSelf);
        menu.BackGamePromtionsFunc();
        Assert.False(menu.GamePromotionPanel.activeSelf);
    }
}
