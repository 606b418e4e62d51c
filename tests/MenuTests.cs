/*
 * Checks the main menu scene: the daily bonus (saved under the day of the year plus a running day
 * count), the level buttons and their stars, a sound setting kept across loads, first-button
 * selection with ad requests, and the G and Space keys. Tests load MainMenu and click buttons by
 * object and method name. Saved values are cleared before each test, so a plain load shows the
 * bonus menu first; LoadPaidMenu marks today as paid to go straight to the main menu.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The day of the year as text, used as the key under which today's bonus is recorded as
    /// Awarded.
    /// </summary>
    static readonly string Today = "" + System.DateTime.Now.DayOfYear;

    // A menu opened on a day whose bonus is already paid.
    static void LoadPaidMenu()
    {
        PlayerPrefs.SetString(Today, "Awarded");
        Play("load MainMenu", "wait 0.02");
    }

    [Fact]
    public void TheDailyBonusPaysOnceADayThenTheMainMenuComesAtOnce()
    {
        // With nothing saved, the bonus menu shows with only the first day unlocked; claiming it
        // pays 10 and opens the main menu, and reloading on the same day skips the bonus menu.
        Play("load MainMenu", "wait 0.02");
        Assert.True(Shown("DailyRewardMenu"));
        Assert.False(Shown("MainMenu"));
        Assert.False(Shown("Day1Lock"));
        Assert.True(Shown("Day2Lock") && Shown("Day3Lock") && Shown("Day4Lock"));
        Play("click MenuManager OnbuttonClick day1");
        Assert.Equal(10, Currency);
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("DailyRewardMenu"));
        Play("load MainMenu", "wait 0.02");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("DailyRewardMenu"));
    }

    [Fact]
    public void EachRewardedDayPaysMoreAndOpensItsOwnLock()
    {
        // The payment for claim number count + 1: for a saved count of 2, only the Day3 lock is
        // hidden, and the claim pays 30 and raises the count to 3.
        int[] pay = { 10, 20, 30, 40 };
        for (int count = 0; count < 4; count++)
        {
            // Clearing before each round also removes today's entry, so every round is a first
            // claim of the day.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("AlreadyGivenDayCount", count);
            Play("load MainMenu", "wait 0.02");
            Assert.True(Shown("DailyRewardMenu"));
            for (int day = 0; day < 4; day++)
                Assert.Equal(day != count, Shown("Day" + (day + 1) + "Lock"));
            Play("click MenuManager OnbuttonClick day" + (count + 1));
            Assert.Equal(pay[count], Currency);
            Assert.Equal(count + 1, PlayerPrefs.GetInt("AlreadyGivenDayCount"));
        }
    }

    [Fact]
    public void ASecondClaimTheSameDayPaysNothingAndAllFourPaidGoesToTheMainMenu()
    {
        // The day2 click on the same day leaves the currency at the 10 paid for day1.
        Play("load MainMenu", "wait 0.02", "click MenuManager OnbuttonClick day1", "click MenuManager OnbuttonClick day2");
        Assert.Equal(10, Currency);
        PlayerPrefs.DeleteAll();
        // A count of 4 means every day is paid, so the bonus menu is skipped even though today is
        // unpaid.
        PlayerPrefs.SetInt("AlreadyGivenDayCount", 4);
        Play("load MainMenu", "wait 0.02");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("DailyRewardMenu"));
    }

    [Fact]
    public void ALevelButtonSavesItsLevelAndShowsLoadingAndStarsShowTheSavedCount()
    {
        // The star count is read from the lower-case key desert1; with 2 saved, two stars show,
        // while the third star and other levels' stars stay hidden.
        PlayerPrefs.SetInt("desert1", 2);
        LoadPaidMenu();
        Assert.True(Shown("Desert1Star1") && Shown("Desert1Star2"));
        Assert.False(Shown("Desert1Star3") || Shown("Port1Star1"));
        // The click saves the level name, shows the loading menu, hides the button's own object
        // and plays a click.
        Play("click Desert1 OnClick");
        Assert.Equal("Desert1", PlayerPrefs.GetString("LevelToLoad"));
        Assert.True(Shown("LoadingMenu"));
        Assert.False(Shown("Desert1"));
        Assert.Contains("Click", AudioSource.oneShots);
    }

    [Fact]
    public void TheSoundButtonsSwitchSoundAndTheSettingIsKept()
    {
        LoadPaidMenu();
        Assert.True(Shown("SoundOnButton"));
        Assert.False(Shown("SoundOffButton"));
        Play("click SoundController ToggleSound");
        Assert.False(Shown("SoundOnButton"));
        Assert.True(Shown("SoundOffButton"));
        Assert.All(Obj("SoundController").GetComponents<AudioSource>(), s => Assert.True(s.mute));
        // Muting is saved: after a reload the off button still shows and every AudioSource on the
        // controller stays muted until toggled back.
        LoadPaidMenu();
        Assert.True(Shown("SoundOffButton"));
        Assert.False(Shown("SoundOnButton"));
        Assert.All(Obj("SoundController").GetComponents<AudioSource>(), s => Assert.True(s.mute));
        Play("click SoundController ToggleSound");
        Assert.True(Shown("SoundOnButton"));
        Assert.All(Obj("SoundController").GetComponents<AudioSource>(), s => Assert.False(s.mute));
    }

    [Fact]
    public void EnablingTheMainMenuSelectsItsFirstButtonAndAsksForAnAd()
    {
        Play("load MainMenu", "wait 0.02");
        // No ad is asked while the bonus menu covers the main menu; the claim opens the main menu,
        // selects Desert1 and asks once.
        Assert.DoesNotContain("ad 'MainMenu' asked", Log);
        Play("click MenuManager OnbuttonClick day1");
        Assert.Same(Obj("Desert1"), EventSystem.current.currentSelectedGameObject);
        Assert.Contains("Ads: ad 'MainMenu' asked, none to show", Log);
        // Clearing the selection and then re-enabling the menu shows that enabling reselects the
        // first button; Split counts the ad requests, two in total.
        EventSystem.current.SetSelectedGameObject(null);
        Play("click MainMenu SetActive False", "click MainMenu SetActive True");
        Assert.Same(Obj("Desert1"), EventSystem.current.currentSelectedGameObject);
        Assert.Equal(2, Log.Split("ad 'MainMenu' asked").Length - 1);
    }

    [Fact]
    public void GSavesANumberedScreenshotAndHoldingSpaceAsksForTheMusic()
    {
        // The file is deleted first, so its existence afterwards proves G wrote it; the name
        // carries index 0 and the saved counter then reads 1.
        File.Delete("ScreenShot-640X1136-0.png");
        Play("load MainMenu", "key G", "wait 0.02", "release G", "wait 0.02");
        Assert.True(File.Exists("ScreenShot-640X1136-0.png"));
        Assert.Equal(1, PlayerPrefs.GetInt("number"));
        Assert.False(Looping("BG_MUSIC"));
        // The music does not play on load alone; holding Space starts BG_MUSIC.
        Play("key Space", "wait 0.02");
        Assert.True(Looping("BG_MUSIC"));
        // The screenshot is removed again so the working folder is left as it was.
        File.Delete("ScreenShot-640X1136-0.png");
    }
}
