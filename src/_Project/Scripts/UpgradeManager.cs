/*
 * Runs the spinner upgrade shop for three stats, force, momentum and resistance. Each stat has a
 * level stored in PlayerPrefs, a BigInteger price derived from that level, and a multiplier pushed
 * onto the spinner selected in GameManager. Awake seeds missing level keys and loads saved
 * multipliers. Start applies them to the spinner, rebuilds the three prices with their abbreviated
 * labels, and sets the progress bars. Each Upgrade…IEnum call buys up to upgradeMultiplierChoice
 * levels, reading and writing the energy balance as a decimal string in PlayerPrefs, and after
 * every purchase recomputes multiplier, labels and price, so the next purchase pays the new price.
 */
using UnityEngine;
using UnityEngine.UI;
using ScottGarland;
using DG.Tweening;

/// <summary>
/// Levels, saved multipliers, energy and plazma persist in PlayerPrefs under keys such as
/// ForceLevel, TotalEnergy and TotalPlazma, so the price and multiplier fields here are caches
/// rebuilt from those keys rather than the source of truth.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no check for an existing instance, so the last component to wake is
    /// the one reachable here.
    /// </summary>
    public static UpgradeManager instance;

    #region SERIALIZABLE VARIABLES
    /// <summary>
    /// Cost of the next level of each stat; set only by the CalculateNewUpgradePriceFor… methods,
    /// which rebuild it from the stored level, and compared against TotalEnergy before each
    /// purchase.
    /// </summary>
    public BigInteger forceUpgradePrice, momentumUpgradePrice, resistanceUpgradePrice;
    /// <summary>
    /// In-memory multipliers; the Find…UpgradeMultiplier methods compare the new value with this
    /// one to get the change, while the value saved to PlayerPrefs can be larger than it after a
    /// tier step.
    /// </summary>
    public float forceUpgradeMultiplier, momentumUpgradeMultiplier, resistanceUpgradeMultiplier;
    public UnityEngine.UI.Text forceUpgradePriceText, momentumUpgradePriceText, resistanceUpgradePriceText;
    /// <summary>
    /// Level labels are filled from PlayerPrefs by SetUpgradeLevelsToTexts.
    /// </summary>
    public UnityEngine.UI.Text forceLevelText, momentumLevelText, resistanceLevelText, restartBonusText;
    #endregion

    #region NON SERIALIZABLE VARIABLES
    /// <summary>
    /// Target for AnimateSpinner, reassigned on every call.
    /// </summary>
    private Vector3 endPosition;
    /// <summary>
    /// Scratch accumulators for the price formulas; each CalculateNewUpgradePriceFor… method resets
    /// its own to a base of 75, 50 or 25 before compounding, so the initial 50 is replaced before
    /// any read.
    /// </summary>
    BigInteger DEFAULT_UPGRADE_PRICE_FORCE = 50, DEFAULT_UPGRADE_PRICE_MOMENTUM = 50, DEFAULT_UPGRADE_PRICE_RESISTANCE = 50;
    /// <summary>
    /// Levels one Upgrade…IEnum call tries to buy: 1, 10 or 100, set by the SetMultiplierTo…
    /// methods; it is not saved, so it starts at 1 whenever the component is created.
    /// </summary>
    int upgradeMultiplierChoice = 1;
    #endregion

    void Awake()
    {
        // Set before anything else in Awake so the instance is in place as early as this component
        // can provide it.
        instance = this;
        // Must run before any read of the level keys, so on a first run the price loops and fill
        // amounts start from level 1 rather than the GetInt default of 0.
        SetUpgradableVariablesIfHasNoKey();
        // Fallbacks when nothing is saved: force 1, momentum 0, resistance 10, which are exactly
        // what the Find… formulas give at level 0 (tier forced to 1, so 0.1*0+1, 0.1*0 and
        // 0.1*0+10).
        forceUpgradeMultiplier = PlayerPrefs.GetFloat("ForceUpgradeMultiplier", 1);
        momentumUpgradeMultiplier = PlayerPrefs.GetFloat("MomentumUpgradeMultiplier", 0);
        resistanceUpgradeMultiplier = PlayerPrefs.GetFloat("ResistanceUpgradeMultiplier", 10);
    }

    void Start()
    {
        // Order matters: the saved multipliers go onto the spinner first, then each price is
        // rebuilt from its stored level, which also writes the price labels, and finally the
        // progress bars.
        UpdateMySpinner();
        CalculateNewUpgradePriceForForce();
        CalculateNewUpgradePriceForMomentum();
        CalculateNewUpgradePriceForResistance();
        // Fill amounts come from the levels alone, so they are correct even though no purchase has
        // happened yet this session.
        SetFillAmounts();
    }

    /// <summary>
    /// Force is accumulated with +=, so each call adds forceUpgradeMultiplier on top of the
    /// spinner's current force, while resistance is overwritten with the loaded multiplier;
    /// momentum is not touched here.
    /// </summary>
    public void UpdateMySpinner() //Updates spinner force and resistance when game started
    {
        GameManager.instance.currentSelectedSpinnerReferance.spinner_Force += forceUpgradeMultiplier;
        GameManager.instance.currentSelectedSpinnerReferance.spinner_Resistance = resistanceUpgradeMultiplier;
    }

    /// <summary>
    /// Writes level 1 only for keys that are absent; any existing value, including 0, is left as it
    /// is.
    /// </summary>
    private void SetUpgradableVariablesIfHasNoKey()
    {
        if (!PlayerPrefs.HasKey("ForceLevel"))
        {
            PlayerPrefs.SetInt("ForceLevel", 1);
        }

        if (!PlayerPrefs.HasKey("MomentumLevel"))
        {
            PlayerPrefs.SetInt("MomentumLevel", 1);
        }

        if (!PlayerPrefs.HasKey("ResistanceLevel"))
        {
            PlayerPrefs.SetInt("ResistanceLevel", 1);
        }
    }

    public void SetUpgradeLevelsToTexts()
    {
        // Reads levels back from PlayerPrefs rather than fields, so after a purchase it shows the
        // level just incremented.
        forceLevelText.text = PlayerPrefs.GetInt("ForceLevel").ToString();
        momentumLevelText.text = PlayerPrefs.GetInt("MomentumLevel").ToString();
        resistanceLevelText.text = PlayerPrefs.GetInt("ResistanceLevel").ToString();
    }

    /// <summary>
    /// tier is level/10 in integer division, raised to 1 below level 10, and the multiplier is
    /// tier/10*level+1: level 5 gives 0.1*5+1 = 1.5, level 19 gives 2.9, and level 20 jumps to tier
    /// 2 giving 0.2*20+1 = 5.
    /// </summary>
    private void FindForceUpgradeMultiplier(int tempUpgradeMultiplier)
    {
        int tier = PlayerPrefs.GetInt("ForceLevel") / 10;

        if (tier == 0) //Level under 10
        {
            tier = 1;
        }

        // Keeping the old value lets the spinner receive only the change, e.g. going from level 19
        // to 20 adds 5-2.9 = 2.1 to spinner_Force.
        float prevForceMultiplier = forceUpgradeMultiplier;
        forceUpgradeMultiplier = ((tier / 10f) * PlayerPrefs.GetInt("ForceLevel") + 1);
        // On a tier step (tempUpgradeMultiplier 2) the saved value is twice the in-memory one,
        // e.g. 2*2 = 4 at level 10; that saved value is what Awake loads and UpdateMySpinner adds
        // on the next run.
        PlayerPrefs.SetFloat("ForceUpgradeMultiplier", forceUpgradeMultiplier * tempUpgradeMultiplier); //TEMP -> 2 if scaling up the game level (every 10 levels level up)

        GameManager.instance.currentSelectedSpinnerReferance.spinner_Force += forceUpgradeMultiplier - prevForceMultiplier;
    }

    private void FindMomentumUpgradeMultiplier(int tempMomentumMultiplier)
    {
        int tier = PlayerPrefs.GetInt("MomentumLevel") / 10;

        if(tier == 0) //Level under 10
        {
            tier = 1;
        }

        float prevMomentumMultiplier = momentumUpgradeMultiplier;
        // Same tier rule as force but with no +1 offset, so level 5 gives 0.5 and level 20 gives
        // 0.2*20 = 4.
        momentumUpgradeMultiplier = ((tier / 10f) * PlayerPrefs.GetInt("MomentumLevel"));
        // Change since the previous level; on a tier step it is added once more to the saved
        // value, e.g. level 9 to 10 goes 0.9 to 1.0, change 0.1, saved 1.1.
        float calculatedMultiplier = momentumUpgradeMultiplier - prevMomentumMultiplier;
        if(tempMomentumMultiplier == 2) //Level up by 10x - if level equals 10, 20, 30...
        {
            PlayerPrefs.SetFloat("MomentumUpgradeMultiplier", momentumUpgradeMultiplier + calculatedMultiplier);
        }
        else
        {
            PlayerPrefs.SetFloat("MomentumUpgradeMultiplier", momentumUpgradeMultiplier);
        }
        
        // Momentum on the spinner grows by 36 times the new level on each purchase, independent of
        // the multiplier just computed: reaching level 5 adds 180, and these additions stack
        // across purchases.
        GameManager.instance.currentSelectedSpinnerReferance.spinner_Momentum += 36 * (PlayerPrefs.GetInt("MomentumLevel"));
    }

    private void FindResistanceUpgradeMultiplier(int tempUpgradeMultiplier)
    {
        int tier = PlayerPrefs.GetInt("ResistanceLevel") / 10;

        if (tier == 0) //Level under 10 = 0
        {
            tier = 1;
        }

        float prevResistanceMultiplier = resistanceUpgradeMultiplier;
        // Same tier rule with an offset of 10, so resistance starts at 10, level 5 gives 10.5 and
        // level 9 gives 10.9.
        resistanceUpgradeMultiplier = ((tier / 10f) * PlayerPrefs.GetInt("ResistanceLevel") + 10);
        float calculatedMultiplier = resistanceUpgradeMultiplier - prevResistanceMultiplier;
        if(tempUpgradeMultiplier == 2) //Level up by 10x
        {
            PlayerPrefs.SetFloat("ResistanceUpgradeMultiplier", resistanceUpgradeMultiplier + calculatedMultiplier);
        }
        else
        {
            PlayerPrefs.SetFloat("ResistanceUpgradeMultiplier", resistanceUpgradeMultiplier);
        }

        // Unlike force, the spinner's resistance is assigned from the value just saved, so a tier
        // step applies the extra change too: level 9 to 10 saves and applies 11.0+0.1 = 11.1.
        GameManager.instance.currentSelectedSpinnerReferance.spinner_Resistance = PlayerPrefs.GetFloat("ResistanceUpgradeMultiplier");
    }

    private void SetFillAmounts()
    {
        // Bars show progress within the current block of ten levels: level 13 fills 0.3, and any
        // multiple of 10 shows an empty bar.
        GameManager.instance.forceProgressImg.fillAmount = (PlayerPrefs.GetInt("ForceLevel") % 10) * 0.1f;
        GameManager.instance.momentumProgressImg.fillAmount = (PlayerPrefs.GetInt("MomentumLevel") % 10) * 0.1f;
        GameManager.instance.resistanceProgressImg.fillAmount = (PlayerPrefs.GetInt("ResistanceLevel") % 10) * 0.1f;
    }

    #region UPGRADE FORCE
    /// <summary>
    /// Forwards to UpgradeForceIEnum, which despite its name is an ordinary method, so every
    /// purchase completes within this call.
    /// </summary>
    public void UpgradeForce()
    {
        UpgradeForceIEnum();
    }

    /// <summary>
    /// Buys up to upgradeMultiplierChoice force levels, one per iteration, each paying the price
    /// recomputed at the end of the previous iteration, so a 10x buy pays a rising price per level.
    /// If energy runs out partway, the levels already bought are kept, the shortage panel shows,
    /// and the loop ends.
    /// </summary>
    public void UpgradeForceIEnum()
    {
        for (int i = 0; i < upgradeMultiplierChoice; i++)
        {
            Debug.Log("FORCE UPGRADE BOUGHT");
            
            //STep 1- Check total energy count if enough (get it from playerprefs)
            BigInteger totalEnergyCount = new BigInteger(PlayerPrefs.GetString("TotalEnergy"));
            // Reset on every iteration, so only the purchase that lands on a qualifying multiple
            // of 10 passes 2 to FindForceUpgradeMultiplier.
            int tempUpgradeMultiplier = 1; //Becomes 2 once every 10 levels
            // TotalEnergy is parsed fresh each iteration, so the deduction made by the previous
            // iteration is seen before the next comparison.
            if (totalEnergyCount >= forceUpgradePrice)
            {
                //Step 2 - Increase force level
                PlayerPrefs.SetInt("ForceLevel", PlayerPrefs.GetInt("ForceLevel") + 1);
                // Same rule as SetFillAmounts, so reaching level 20 empties the bar.
                GameManager.instance.forceProgressImg.fillAmount = (PlayerPrefs.GetInt("ForceLevel") % 10) * 0.1f; //modulus used for 0.1 left.
                // Only the force path reports an upgrade to AnalyticsManager; the momentum and
                // resistance paths make no such call.
                AnalyticsManager.instance.SendEventWhenUpgrade();
                
                //Step 3 - Reduce total energy count from upgrade price
                PlayerPrefs.SetString("TotalEnergy", 
                (new BigInteger(PlayerPrefs.GetString("TotalEnergy"))) - forceUpgradePrice + "");

                //Tier up spinner controller (&& lastforcelevel check)
                if(PlayerPrefs.GetInt("ForceLevel") % 10 == 0 && PlayerPrefs.GetInt("ForceLevel") > PlayerPrefs.GetInt("LastForceLevel"))
                {
                    // The tier reward applies only when the new level is a multiple of 10 and
                    // above LastForceLevel, which this class reads but never writes; GetInt
                    // returns 0 for a missing key, so with nothing saved every tenth level
                    // qualifies.
                    tempUpgradeMultiplier = 2;
                    // TotalPlazma is also kept in PlayerPrefs, and its label is refreshed straight
                    // away rather than waiting for another screen update.
                    PlayerPrefs.SetInt("TotalPlazma", PlayerPrefs.GetInt("TotalPlazma") + 3); //3 plazma for new level
                    GameManager.instance.totalPlazmaTxt.text = PlayerPrefs.GetInt("TotalPlazma").ToString();
                    GameManager.instance.youEarnedNewTierLevelPanel.SetActive(true);
                }
            }
            else
            {
                // The shortfall is price minus current energy, e.g. price 82 with 50 energy
                // reports 32; energy and level are left unchanged on this path.
                GameManager.instance.youDontHaveEnoughEnergy.SetActive(true);
                GameManager.instance.youDontHaveEnoughEnergy.transform.GetChild(0).GetComponent<Text>().text = "You dont have enough energy! \n You need "
                + (forceUpgradePrice - totalEnergyCount).ToString() + " more energies to upgrade force!";
                
                // Moves the spinner to a fixed spot; only AnimateSpinnerToFirstPos in this class
                // puts it back.
                AnimateSpinner();
                
                // Returning here skips every remaining iteration of a 10x or 100x buy, not just
                // the current one.
                return;
            }

            // Multiplier, labels, then the next price: the first two each read PlayerPrefs and do
            // not depend on each other, which is why the momentum and resistance paths can run
            // them the other way round.
            FindForceUpgradeMultiplier(tempUpgradeMultiplier);
            SetUpgradeLevelsToTexts();
            CalculateNewUpgradePriceForForce();
        }
    }

    /// <summary>
    /// Rebuilds the price from scratch: start at 75 and, for each level above 1, add a tenth of the
    /// running price, truncated. Level 1 costs 75, level 2 costs 75+7 = 82, level 3 costs 82+8 =
    /// 90, so the price grows about 10% per level and the loop runs level-1 times per call.
    /// </summary>
    private void CalculateNewUpgradePriceForForce()
    {
        DEFAULT_UPGRADE_PRICE_FORCE = 75;
        Debug.LogWarning("ForceLevel:" + PlayerPrefs.GetInt("ForceLevel")); //DEBUG
        for (int i = 1; i < PlayerPrefs.GetInt("ForceLevel"); i++)
        {
            DEFAULT_UPGRADE_PRICE_FORCE+= DEFAULT_UPGRADE_PRICE_FORCE / 10;
        }

        
        // The same value goes to the abbreviated label below, so the label is refreshed every time
        // the price is.
        forceUpgradePrice = DEFAULT_UPGRADE_PRICE_FORCE;

        CalculateUnitbyPriceForce(forceUpgradePrice);
    }
    #endregion

    #region UPGRADE MOMENTUM
    public void UpgradeMomentum()
    {
        // Forwards to UpgradeMomentumIEnum; all purchases finish within this call.
        UpgradeMomentumIEnum();
    }

    /// <summary>
    /// Same flow as UpgradeForceIEnum using the momentum level, price and LastMomentumLevel key,
    /// including the early return that ends a multi-buy when energy runs short.
    /// </summary>
    public void UpgradeMomentumIEnum()
    {
        for (int i = 0; i < upgradeMultiplierChoice; i++)
        {
            //STep 1- Check total energy count if enough (get it from playerprefs)
            BigInteger totalEnergyCount = new BigInteger(PlayerPrefs.GetString("TotalEnergy"));
            int tempUpgradeMultiplier = 1; //Becomes 2 once every 10 levels
            if (totalEnergyCount >= momentumUpgradePrice)
            {
                //Step 2 - Upgrade it
                PlayerPrefs.SetInt("MomentumLevel", PlayerPrefs.GetInt("MomentumLevel") + 1);
                // Same modulo rule as SetFillAmounts.
                GameManager.instance.momentumProgressImg.fillAmount = (PlayerPrefs.GetInt("MomentumLevel") % 10) * 0.1f;
                
                //Step 3 - Reduce total energy count from upgrade prie
                PlayerPrefs.SetString("TotalEnergy",
                (new BigInteger(PlayerPrefs.GetString("TotalEnergy"))) - momentumUpgradePrice + "");

                //Tier up spinner controller (&& lastforcelevel check)
                if(PlayerPrefs.GetInt("MomentumLevel") % 10 == 0 && PlayerPrefs.GetInt("MomentumLevel") > PlayerPrefs.GetInt("LastMomentumLevel"))
                {
                    // Only a purchase landing on a multiple of 10 above LastMomentumLevel gets 2;
                    // a missing key reads as 0.
                    tempUpgradeMultiplier = 2;
                    PlayerPrefs.SetInt("TotalPlazma", PlayerPrefs.GetInt("TotalPlazma") + 3); //3 plazma for new level
                    GameManager.instance.totalPlazmaTxt.text = PlayerPrefs.GetInt("TotalPlazma").ToString();
                    GameManager.instance.youEarnedNewTierLevelPanel.SetActive(true);
                }
            }
            else
            {
                // Shortfall is price minus current energy; the return below also ends any
                // remaining iterations.
                GameManager.instance.youDontHaveEnoughEnergy.SetActive(true);
                GameManager.instance.youDontHaveEnoughEnergy.transform.GetChild(0).GetComponent<Text>().text = "You dont have enough energy! \n You need "
                + (momentumUpgradePrice - totalEnergyCount).ToString() + " more energies to upgrade momentum!";
                AnimateSpinner();
                
                return;
            }

            // Labels come before the multiplier here; the multiplier call also adds 36 times the
            // new level to spinner_Momentum.
            SetUpgradeLevelsToTexts();
            FindMomentumUpgradeMultiplier(tempUpgradeMultiplier);
            CalculateNewUpgradePriceForMomentum();
        }
    }

    private void CalculateNewUpgradePriceForMomentum()
    {
       
        // Start at 50 and add a fifteenth of the running price per level above 1, truncated: level
        // 2 costs 50+3 = 53, level 3 costs 56, level 4 costs 59.
        DEFAULT_UPGRADE_PRICE_MOMENTUM = 50; //50 as default
        for(int i = 1; i < PlayerPrefs.GetInt("MomentumLevel"); i++)
        {
            DEFAULT_UPGRADE_PRICE_MOMENTUM+= DEFAULT_UPGRADE_PRICE_MOMENTUM / 15;
        }
        momentumUpgradePrice = DEFAULT_UPGRADE_PRICE_MOMENTUM;

        // Keeps the momentum price label in step with the new price.
        CalculateUnitbyPriceMomentum(momentumUpgradePrice);
    }
    #endregion

    #region UPGRADE RESISTANCE
    public void UpgradeResistance()
    {
        // Forwards to UpgradeResistanceIEnum; all purchases finish within this call.
        UpgradeResistanceIEnum();
    }

    /// <summary>
    /// Same flow as the other two upgrades using the resistance level, price and
    /// LastResistanceLevel key.
    /// </summary>
    public void UpgradeResistanceIEnum()
    {
        for (int i = 0; i < upgradeMultiplierChoice; i++)
        {
            //STep 1- Check total energy count if enough (get it from playerprefs)
            BigInteger totalEnergyCount = new BigInteger(PlayerPrefs.GetString("TotalEnergy"));
            int tempUpgradeMultiplier = 1; //Becomes 2 once every 10 levels
            if (totalEnergyCount >= resistanceUpgradePrice)
            {
                //Step 2 - Upgrade it
                PlayerPrefs.SetInt("ResistanceLevel", PlayerPrefs.GetInt("ResistanceLevel") + 1);
                // Same modulo rule as SetFillAmounts.
                GameManager.instance.resistanceProgressImg.fillAmount = (PlayerPrefs.GetInt("ResistanceLevel") % 10) * 0.1f;


                //Step 3 - Reduce total energy count from upgrade prie
                PlayerPrefs.SetString("TotalEnergy", 
                (new BigInteger(PlayerPrefs.GetString("TotalEnergy"))) - resistanceUpgradePrice + "");

                //Tier up spinner controller (&& lastforcelevel check)
                if(PlayerPrefs.GetInt("ResistanceLevel") % 10 == 0 && PlayerPrefs.GetInt("ResistanceLevel") > 
                PlayerPrefs.GetInt("LastResistanceLevel"))
                {
                    // Only a purchase landing on a multiple of 10 above LastResistanceLevel gets
                    // 2, which later adds the extra resistance change.
                    tempUpgradeMultiplier = 2;
                    PlayerPrefs.SetInt("TotalPlazma", PlayerPrefs.GetInt("TotalPlazma") + 3); //3 plazma for new level
                    GameManager.instance.totalPlazmaTxt.text = PlayerPrefs.GetInt("TotalPlazma").ToString();
                    GameManager.instance.youEarnedNewTierLevelPanel.SetActive(true);
                }
            }
            else
            {
                // Shortfall is price minus current energy; returning ends any remaining
                // iterations.
                GameManager.instance.youDontHaveEnoughEnergy.SetActive(true);
                GameManager.instance.youDontHaveEnoughEnergy.transform.GetChild(0).GetComponent<Text>().text = "You dont have enough energy! \n You need "
                + (resistanceUpgradePrice - totalEnergyCount).ToString() + " more energies to upgrade resistance!";
                AnimateSpinner();

                return;
            }

            // The multiplier call afterwards overwrites spinner_Resistance with the value it
            // saves.
            SetUpgradeLevelsToTexts();
            FindResistanceUpgradeMultiplier(tempUpgradeMultiplier);
            CalculateNewUpgradePriceForResistance();
        }
    }

    private void CalculateNewUpgradePriceForResistance()
    {
        // Start at 25 and add a twentieth per level above 1, truncated: the step stays 1 until the
        // price reaches 40, so levels 1 to 16 cost 25 to 40 in steps of 1.
        DEFAULT_UPGRADE_PRICE_RESISTANCE = 25;
        for(int i = 1; i < PlayerPrefs.GetInt("ResistanceLevel"); i++)
        {
            DEFAULT_UPGRADE_PRICE_RESISTANCE+= DEFAULT_UPGRADE_PRICE_RESISTANCE / 20;
        }

        // Logged before the assignment below, so this prints the price from before this
        // recalculation.
        Debug.Log("Resistance upgrade price:" + resistanceUpgradePrice);
        Debug.Log("Resistance level:" + PlayerPrefs.GetInt("ResistanceLevel"));

        resistanceUpgradePrice = DEFAULT_UPGRADE_PRICE_RESISTANCE;
        // Refreshes the resistance price label from the new price.
        CalculateUnitbyPriceResistance(resistanceUpgradePrice);
    }
    #endregion

    /// <summary>
    /// Despite its name, places the spinner at (0,0,100) in a single step with no tween; the
    /// shortage path of each upgrade calls it.
    /// </summary>
    public void AnimateSpinner()
    {
        endPosition = new Vector3(0, 0, 100);
        GameManager.instance.currentSelectedSpinner.transform.position = endPosition;
    }

    //Reset spinner position
    public void AnimateSpinnerToFirstPos()
    {
        // Hard-coded world position applied in one step, undoing the move made by AnimateSpinner.
        GameManager.instance.currentSelectedSpinner.transform.position = new Vector3(-0.03f, 0.4f, -0.08f);
    }

    /// <summary>
    /// Shows a price in whole units of the largest power of 1000 it reaches, with a suffix per step
    /// from k to V. Integer division truncates, so 1,500 shows 1k and 12,345,678 shows 12m. A value
    /// of 10^60 or more matches no branch and leaves the label as it was.
    /// </summary>
    private void CalculateUnitbyPriceForce(BigInteger value)
    {
        if (value < 1000)
        {
            forceUpgradePriceText.text = value + "";
        }
        else if (value >= 1000 && value < 1000000)
        {
            forceUpgradePriceText.text = (value / 1000) + "k";
        }
        else if (value >= 1000000 && value < 1000000000)
        {
            forceUpgradePriceText.text = (value / 1000000) + "m";
        }
        else if (value >= 1000000000 && value < 1000000000000)
        {
            forceUpgradePriceText.text = (value / 1000000000) + "b";
        }
        else if (value >= 1000000000000 && value < 1000000000000000)
        {
            forceUpgradePriceText.text = (value / 1000000000000) + "t";
        }
        else if (value >= 1000000000000000 && value < 1000000000000000000)
        {
            forceUpgradePriceText.text = (value / 1000000000000000) + "q";
        }
        else if (value >= 1000000000000000000 && value < (new BigInteger("1000000000000000000000")))
        {
            // From 10^21 upward the bounds are parsed from strings because they exceed the range
            // of a long literal, about 9.2*10^18; 10^18 still fits as a plain number.
            forceUpgradePriceText.text = (value / 1000000000000000000) + "Q";
        }
        else if (value >= (new BigInteger("1000000000000000000000")) && value < (new BigInteger("1000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000"))) + "s";
        }
        else if (value >= (new BigInteger("1000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000"))) + "S";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000"))) + "N";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000"))) + "D";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000"))) + "Ud";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000"))) + "Dd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000"))) + "Td";
        }

        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000"))) + "Qd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000"))) + "Sd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000"))) + "SD";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000000"))) + "Od";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000000000"))) + "Nd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000000000000")))
        {
            forceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000000000000"))) + "V";
        }
    }

    /// <summary>
    /// Same thresholds and suffixes as CalculateUnitbyPriceForce, written to the momentum price
    /// label.
    /// </summary>
    private void CalculateUnitbyPriceMomentum(BigInteger value)
    {
        if (value < 1000)
        {
            momentumUpgradePriceText.text = value + "";
        }
        else if (value >= 1000 && value < 1000000)
        {
            momentumUpgradePriceText.text = (value / 1000) + "k";
        }
        else if (value >= 1000000 && value < 1000000000)
        {
            momentumUpgradePriceText.text = (value / 1000000) + "m";
        }
        else if (value >= 1000000000 && value < 1000000000000)
        {
            momentumUpgradePriceText.text = (value / 1000000000) + "b";
        }
        else if (value >= 1000000000000 && value < 1000000000000000)
        {
            momentumUpgradePriceText.text = (value / 1000000000000) + "t";
        }
        else if (value >= 1000000000000000 && value < 1000000000000000000)
        {
            momentumUpgradePriceText.text = (value / 1000000000000000) + "q";
        }
        else if (value >= 1000000000000000000 && value < (new BigInteger("1000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / 1000000000000000000) + "Q";
        }
        else if (value >= (new BigInteger("1000000000000000000000")) && value < (new BigInteger("1000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000"))) + "s";
        }
        else if (value >= (new BigInteger("1000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000"))) + "S";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000"))) + "N";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000"))) + "D";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000"))) + "Ud";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000"))) + "Dd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000"))) + "Td";
        }

        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000"))) + "Qd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000"))) + "Sd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000"))) + "SD";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000000"))) + "Od";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000000000"))) + "Nd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000000000000")))
        {
            momentumUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000000000000"))) + "V";
        }
    }

    /// <summary>
    /// Same thresholds and suffixes as CalculateUnitbyPriceForce, written to the resistance price
    /// label.
    /// </summary>
    private void CalculateUnitbyPriceResistance(BigInteger value)
    {
        if (value < 1000)
        {
            resistanceUpgradePriceText.text = value + "";
        }
        else if (value >= 1000 && value < 1000000)
        {
            resistanceUpgradePriceText.text = (value / 1000) + "k";
        }
        else if (value >= 1000000 && value < 1000000000)
        {
            resistanceUpgradePriceText.text = (value / 1000000) + "m";
        }
        else if (value >= 1000000000 && value < 1000000000000)
        {
            resistanceUpgradePriceText.text = (value / 1000000000) + "b";
        }
        else if (value >= 1000000000000 && value < 1000000000000000)
        {
            resistanceUpgradePriceText.text = (value / 1000000000000) + "t";
        }
        else if (value >= 1000000000000000 && value < 1000000000000000000)
        {
            resistanceUpgradePriceText.text = (value / 1000000000000000) + "q";
        }
        else if (value >= 1000000000000000000 && value < (new BigInteger("1000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / 1000000000000000000) + "Q";
        }
        else if (value >= (new BigInteger("1000000000000000000000")) && value < (new BigInteger("1000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000"))) + "s";
        }
        else if (value >= (new BigInteger("1000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000"))) + "S";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000"))) + "N";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000"))) + "D";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000"))) + "Ud";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000"))) + "Dd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000"))) + "Td";
        }

        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000"))) + "Qd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000"))) + "Sd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000"))) + "SD";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000000"))) + "Od";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000000000"))) + "Nd";
        }
        else if (value >= (new BigInteger("1000000000000000000000000000000000000000000000000000000000")) && value < (new BigInteger("1000000000000000000000000000000000000000000000000000000000000")))
        {
            resistanceUpgradePriceText.text = (value / (new BigInteger("1000000000000000000000000000000000000000000000000000000000"))) + "V";
        }
    }

    /// <summary>
    /// Selects single-level purchases and highlights x1 by giving it the selected sprite and the
    /// other two buttons the unselected one.
    /// </summary>
    public void SetMultiplierToX()
    {
        upgradeMultiplierChoice = 1;

        GameManager.instance.x1MultiplierImg.sprite = GameManager.instance.selectedMultiplierImg;
        GameManager.instance.x10MultiplierImg.sprite = GameManager.instance.OtherMultipliersImg;
        GameManager.instance.x100MultiplierImg.sprite = GameManager.instance.OtherMultipliersImg;
    }

    /// <summary>
    /// Ten levels per purchase call; each level is still priced and checked on its own inside the
    /// Upgrade…IEnum loop.
    /// </summary>
    public void SetMultiplierTo10X()
    {
        upgradeMultiplierChoice = 10;

        GameManager.instance.x1MultiplierImg.sprite = GameManager.instance.OtherMultipliersImg;
        GameManager.instance.x10MultiplierImg.sprite = GameManager.instance.selectedMultiplierImg;
        GameManager.instance.x100MultiplierImg.sprite = GameManager.instance.OtherMultipliersImg;
    }

    /// <summary>
    /// Sprites are set before the count here; neither step reads the other, so the order has no
    /// effect.
    /// </summary>
    public void SetMultiplierTo100X()
    {
        GameManager.instance.x1MultiplierImg.sprite = GameManager.instance.OtherMultipliersImg;
        GameManager.instance.x10MultiplierImg.sprite = GameManager.instance.OtherMultipliersImg;
        GameManager.instance.x100MultiplierImg.sprite = GameManager.instance.selectedMultiplierImg;

        upgradeMultiplierChoice = 100;
    }
}
