/*
 * Shows a daily reward screen for up to four rewards. The PlayerPrefs integer
 * "AlreadyGivenDayCount" counts claimed rewards, and a key named after today's day of year marks
 * that today was paid. Start skips to the main menu once four rewards are claimed or today is
 * marked. Claiming adds money and returns to the main menu.
 */
using UnityEngine;

public class dailyBonus : MonoBehaviour {

    public GameObject mainMenu;
    public GameObject dailerewardmenu;
    public GameObject[] dayLocks;

    // Use this for initialization
    void Start () {
        // When the count is 0 to 3, it indexes dayLocks below, so at least four locks are needed.
        if (PlayerPrefs.GetInt("AlreadyGivenDayCount") > 3)
        {
            gotToMainMenu();
            return;
        }
        if (PlayerPrefs.GetString("" + System.DateTime.Now.DayOfYear) != "")
        {
            gotToMainMenu();
        }
        foreach (GameObject dayLock in dayLocks)
        {
            dayLock.SetActive(true);
        }
        // Only the lock for the next unrewarded day is hidden.
        dayLocks[PlayerPrefs.GetInt("AlreadyGivenDayCount")].SetActive(false);
    }

    public void CheckPlayerDaysPlayed()
    {
        if (PlayerPrefs.GetInt("AlreadyGivenDayCount") == 0)
        {
            giveMoney(10);
        }
        else if (PlayerPrefs.GetInt("AlreadyGivenDayCount") == 1)
        {
            giveMoney(20);
        }
        else if (PlayerPrefs.GetInt("AlreadyGivenDayCount") == 2)
        {
            giveMoney(30);
        }
        else if (PlayerPrefs.GetInt("AlreadyGivenDayCount") == 3)
        {
            giveMoney(40);
        }
        gotToMainMenu();
        // Runs even when giveMoney paid nothing because today was already marked, so such a click
        // still uses up a reward step.
        PlayerPrefs.SetInt("AlreadyGivenDayCount", PlayerPrefs.GetInt("AlreadyGivenDayCount") + 1);
    }

    public void gotToMainMenu()
    {
        mainMenu.SetActive(true);
        dailerewardmenu.SetActive(false);
    }

    public void OnbuttonClick(string buttonname)
    {
        // Every day button makes the same call, so the reward comes from the stored count and not
        // from the button. For example, a count of 2 pays 30.
        switch (buttonname)
        {
            case "day1":
                CheckPlayerDaysPlayed();
                break;
            case "day2":
                CheckPlayerDaysPlayed();
                break;
            case "day3":
                CheckPlayerDaysPlayed();
                break;
            case "day4":
                CheckPlayerDaysPlayed();
                break;

        }
    }

    void giveMoney(int money)
    {
        // This check makes at most one payment per day-of-year key.
        if (PlayerPrefs.GetString("" + System.DateTime.Now.DayOfYear) == "")
        {
            TotalCurrency.Static.AddCurrency(money);
            PlayerPrefs.SetString("" + System.DateTime.Now.DayOfYear ,"Awarded");
        }
    }

}
