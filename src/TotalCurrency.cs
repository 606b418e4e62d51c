using UnityEngine;

/// <summary>
/// The player's saved currency, kept in PlayerPrefs under "TotalCurrency".
/// </summary>
public class TotalCurrency : MonoBehaviour
{
    public static TotalCurrency Static;

    void Awake()
    {
        Static = this;
    }

    public void AddCurrency(int amount)
    {
        PlayerPrefs.SetInt("TotalCurrency", PlayerPrefs.GetInt("TotalCurrency") + amount);
    }
}
