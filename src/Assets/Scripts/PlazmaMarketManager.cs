/*
 * Sells boosts paid for with the saved plazma balance. A shop button calls one of the Select
 * methods, which records the chosen item and opens a confirmation panel. Confirming calls
 * PurchaseLastSelectedItem, which dispatches on that recorded choice. Each purchase checks the
 * balance in PlayerPrefs, applies its effect, deducts the price and refreshes GameManager's plazma
 * label, or else shows the not-enough panel. Two boosts are timed: buying one raises a flag and a
 * multiplier, and Update drops the multiplier back to 1 once its timer passes the configured
 * duration.
 */
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;

public class PlazmaMarketManager : MonoBehaviour
{
    public static PlazmaMarketManager instance;
    #region Market Operations
    /// <summary>
    /// Prices in plazma. They are compared against and subtracted from the int stored under
    /// TotalPlazma, and can be edited in the Inspector.
    /// </summary>
    public int DOUBLE_ENERGY_COST = 50;
    public int MULTIPLY_BY_10_COST = 350;
    public int PERCENT_BONUS_COST = 500;
    public int EARN_4X_5MIN = 5;
    public int EARN_50X_15SEC = 10;
    /// <summary>
    /// Set by the Select methods and read by PurchaseLastSelectedItem, so a purchase applies the
    /// item last shown in the panel.
    /// </summary>
    public PlazmaMarketItemTypes currentPlazmaItemType;
    #endregion
    #region Plazma Item Functions
    public int earn50XMultiplier;
    public int offlineMultiplier;
    /// <summary>
    /// Durations in seconds for the two timed boosts. Nothing here assigns them, so they come from
    /// the serialized values.
    /// </summary>
    public float earn4XTime;
    public float earn50XTime;
    public bool is4xEarnActive;
    public bool isEarn50XActive;
    /// <summary>
    /// Elapsed seconds of each active boost. Update advances them and resets them to 0 on expiry.
    /// </summary>
    public float earn4Xtimer;
    public float earn50Xtimer;
    public int earn4XMultiplier = 4;
    #endregion
    public enum PlazmaMarketItemTypes { DoubleMyEnergy, MultiplyBy10, x4For5Min, x50For15Secs, DoubleRestartBonus }
  
    private void Awake()  {   instance = this;  }
    #region UI ButtonOperations
    public void SelectDoubleMyEnergy()
    {
        currentPlazmaItemType = PlazmaMarketItemTypes.DoubleMyEnergy;
        GameManager.instance.specificPlazmaPanel.SetActive(true);
        // Child 0 of the shared panel is expected to hold the Text that describes the pending
        // item.
        GameManager.instance.specificPlazmaPanel.transform.GetChild(0).GetComponent<Text>().text = "Double your energy!";
    }
    public void SelectMultiplyBy10()
    {
        currentPlazmaItemType = PlazmaMarketItemTypes.MultiplyBy10;
        GameManager.instance.specificPlazmaPanel.SetActive(true);
        GameManager.instance.specificPlazmaPanel.transform.GetChild(0).GetComponent<Text>().text = "Multiply by 10 your energy!";

    }
    public void SelectEarn4XFor5Mins()
    {
        currentPlazmaItemType = PlazmaMarketItemTypes.x4For5Min;
        GameManager.instance.specificPlazmaPanel.SetActive(true);
        GameManager.instance.specificPlazmaPanel.transform.GetChild(0).GetComponent<Text>().text = "Earn 4X energy for 5 minutes!";
    }
    public void SelectEarn50XFor15Sec()
    {
        currentPlazmaItemType = PlazmaMarketItemTypes.x50For15Secs;
        GameManager.instance.specificPlazmaPanel.SetActive(true);
        GameManager.instance.specificPlazmaPanel.transform.GetChild(0).GetComponent<Text>().text = "Earn 50X energy for 15 seconds!";

    }
    public void SelectDoubleRestartBonus()
    {
        currentPlazmaItemType = PlazmaMarketItemTypes.DoubleRestartBonus;
        GameManager.instance.specificPlazmaPanel.SetActive(true);
        GameManager.instance.specificPlazmaPanel.transform.GetChild(0).GetComponent<Text>().text = "Double your restart bonus!";
    }
    /// <summary>
    /// Meant to be called after a Select method. Without one, the field keeps the enum's first
    /// member unless it was set in the Inspector.
    /// </summary>
    public void PurchaseLastSelectedItem()
    {
        switch (currentPlazmaItemType)
        {
            case PlazmaMarketItemTypes.DoubleMyEnergy:
                DoubleMyEnergy();
                break;
            case PlazmaMarketItemTypes.MultiplyBy10:
                MultiplyEnergyBy10();
                break;
            case PlazmaMarketItemTypes.x4For5Min:
                Earn4XFor5Mins();
                break;
            case PlazmaMarketItemTypes.x50For15Secs:
                Earn50XFor15Seconds();
                break;
            case PlazmaMarketItemTypes.DoubleRestartBonus:
                DoubleRestartBonus();
                break;
            default:break;
        }
    }
    #endregion
        #region Market Operation Functions
    public void DoubleMyEnergy()
    {
        if (PlayerPrefs.GetInt("TotalPlazma") >= DOUBLE_ENERGY_COST)
        {
            // Energy is kept as a decimal string and parsed to BigInteger so it can grow past the
            // range of int or long. For example, "1500" becomes "3000".
            PlayerPrefs.SetString("TotalEnergy", (new BigInteger(PlayerPrefs.GetString("TotalEnergy")) * 2).ToString());
            // Deducts from a balance already checked to cover the price, e.g. 120 - 50 leaves 70.
            PlayerPrefs.SetInt("TotalPlazma", PlayerPrefs.GetInt("TotalPlazma") - DOUBLE_ENERGY_COST);
            GameManager.instance.totalPlazmaTxt.text = PlayerPrefs.GetInt("TotalPlazma").ToString();
        }
        else
        {
            // Shown instead of charging when the balance is short. Energy and balance are left
            // unchanged.
            UpgradeManager.instance.AnimateSpinner();
            GameManager.instance.notEnoughPlazmaPanel.SetActive(true);
        }
    }
    public void MultiplyEnergyBy10()
    {
        if (PlayerPrefs.GetInt("TotalPlazma") >= MULTIPLY_BY_10_COST)
        {
            PlayerPrefs.SetString("TotalEnergy", (new BigInteger(PlayerPrefs.GetString("TotalEnergy")) * 10).ToString());
            PlayerPrefs.SetInt("TotalPlazma", PlayerPrefs.GetInt("TotalPlazma") - MULTIPLY_BY_10_COST);
            GameManager.instance.totalPlazmaTxt.text = PlayerPrefs.GetInt("TotalPlazma").ToString();
        }
        else
        {
            UpgradeManager.instance.AnimateSpinner();
            GameManager.instance.notEnoughPlazmaPanel.SetActive(true);

        }
    }
    public void Earn4XFor5Mins()
    {
        if (PlayerPrefs.GetInt("TotalPlazma") >= EARN_4X_5MIN)
        {
            // Buying again while the boost runs resets neither earn4Xtimer nor its end point, so
            // the remaining time is not extended.
            is4xEarnActive = true;
            earn4XMultiplier = 4;
            PlayerPrefs.SetInt("TotalPlazma", PlayerPrefs.GetInt("TotalPlazma") - EARN_4X_5MIN);
            GameManager.instance.totalPlazmaTxt.text = PlayerPrefs.GetInt("TotalPlazma").ToString();
        }
        else
        {
            UpgradeManager.instance.AnimateSpinner();
            GameManager.instance.notEnoughPlazmaPanel.SetActive(true);
        }
    }
    public void Earn50XFor15Seconds()
    {
        if (PlayerPrefs.GetInt("TotalPlazma") >= EARN_50X_15SEC)
        {
            isEarn50XActive = true;
            earn50XMultiplier = 50;
            PlayerPrefs.SetInt("TotalPlazma", PlayerPrefs.GetInt("TotalPlazma") - EARN_50X_15SEC);
            GameManager.instance.totalPlazmaTxt.text = PlayerPrefs.GetInt("TotalPlazma").ToString();
        }
        else
        {
            UpgradeManager.instance.AnimateSpinner();
            GameManager.instance.notEnoughPlazmaPanel.SetActive(true);
        }
    }
    public void DoubleRestartBonus()
    {
        if (PlayerPrefs.GetInt("TotalPlazma") >= PERCENT_BONUS_COST)
        {
            // The doubled bonus is written back to GameManager and also saved as a string under
            // RestartBonus.
            GameManager.instance.restartBonus = GameManager.instance.restartBonus * 2;
            PlayerPrefs.SetString("RestartBonus", GameManager.instance.restartBonus.ToString());
            PlayerPrefs.SetInt("TotalPlazma", PlayerPrefs.GetInt("TotalPlazma") - PERCENT_BONUS_COST);
            GameManager.instance.totalPlazmaTxt.text = PlayerPrefs.GetInt("TotalPlazma").ToString();

        }
        else
        {
            UpgradeManager.instance.AnimateSpinner();
            GameManager.instance.notEnoughPlazmaPanel.SetActive(true);
        }
    }
    #endregion
    /// <summary>
    /// Each boost has its own flag and timer, so both can run at once.
    /// </summary>
    private void Update()  {
        if (is4xEarnActive)
        {
            earn4Xtimer += Time.deltaTime;
            // On expiry the multiplier drops to the neutral factor 1. For example, with earn4XTime
            // at 300 this happens on the first frame at or past 300 elapsed seconds.
            if (earn4Xtimer >= earn4XTime)
            {
                is4xEarnActive = false;
                earn4XMultiplier = 1;
                earn4Xtimer = 0;
            }
        }
        if(isEarn50XActive)
        {
            earn50Xtimer += Time.deltaTime;
            if (earn50Xtimer >= earn50XTime)
            {
                isEarn50XActive = false;
                earn50XMultiplier = 1;
                earn50Xtimer = 0;
            }
        }
    }
}
