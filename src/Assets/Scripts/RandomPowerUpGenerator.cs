/*
 * Every powerUpShowTime seconds, spawns one of three randomly chosen power-up buttons at a random
 * spawn point on the canvas. Each button has a countdown label and is removed after its short
 * lifetime. Clicking it destroys the button and raises the matching flag and multiplier for a
 * fixed duration. Update then counts that duration down and resets the multiplier to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RandomPowerUpGenerator : MonoBehaviour
{

    public static RandomPowerUpGenerator instance;
    public enum PowerUps { X5Force, TitaniumBearings, WD50 }
    public PowerUps selectedPowerUp;

    public GameObject powerUpPrefab;
    public GameObject currentSelectedPowerUp;


    public float powerUpShowTime = 180;//3 minutes
    public float powerUpLifeTime = 6;//Show for 6 seconds
    /// <summary>
    /// Duration of the power-up currently in effect, set by whichever Initialize method was clicked
    /// (10 or 15 seconds).
    /// </summary>
    public float activePowerUpLifeTime;
    public bool isAnyPowerUpShowing;
    [Header("Power Up Multipliers")]
    public float x5ForceMultiplier;
    public bool isX5ForceActive;
    [Header("Power Up Multipliers")]
    public float titaniumBearingsMultiplier;
    public bool isTitaniumBearingsActive;
    [Header("Power Up Multipliers")]
    public float wd50Multiplier;
    public bool isWD50Active;
    public bool isWD50Updated;
    public List<Transform> randomSpawnPoints;

    public Sprite forcePowUpImg;
    public Sprite MomentumPowUpImg;
    public Sprite ResistancePowUpImg;

    public float powerUpTimer;
    public float powerUpLifeTimeTimer;
    /// <summary>
    /// Elapsed time of the active power-up. One timer is shared by all three effects.
    /// </summary>
    public float activePowerUpLifeTimer;
    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        powerUpTimer += Time.deltaTime;
        if(powerUpTimer >=powerUpShowTime)
        {
            ShowRandomPowerUpOnScreen();
            powerUpTimer = 0;
        }

        // With the default lifetime of 6, the label shows 5 down to 1 and the button is removed at
        // 5 seconds. The destroyed-object check stops the countdown after a click has already
        // removed it.
        if(isAnyPowerUpShowing && currentSelectedPowerUp)
        {
            powerUpLifeTimeTimer += Time.deltaTime;
            currentSelectedPowerUp.transform.GetChild(0).GetComponent<Text>().text =((int)(powerUpLifeTime - powerUpLifeTimeTimer)).ToString();
            if (powerUpLifeTimeTimer >= powerUpLifeTime-1)
            {
                Debug.LogWarning("POWER UPS RESETTED.");
                Destroy(currentSelectedPowerUp);
                isAnyPowerUpShowing = false;
                powerUpLifeTimeTimer = 0;
            }
        }


        // The effects share activePowerUpLifeTimer and are checked in this order. In any frame,
        // only the first active flag of X5 Force, Titanium Bearings and WD50 advances and can
        // expire.
        if(isX5ForceActive)
        {
            activePowerUpLifeTimer += Time.deltaTime;
            if(activePowerUpLifeTimer>=activePowerUpLifeTime)
            {
                isX5ForceActive = false;
                // Resetting to 1 restores a neutral factor after the effect ends.
                x5ForceMultiplier = 1;
                activePowerUpLifeTimer = 0;
            }
        }
        else if(isTitaniumBearingsActive)
        {
            activePowerUpLifeTimer += Time.deltaTime;
            if (activePowerUpLifeTimer >= activePowerUpLifeTime)
            {
                isTitaniumBearingsActive = false;
                titaniumBearingsMultiplier = 1;
                activePowerUpLifeTimer = 0;
            }
        }

        else if(isWD50Active)
        {
            activePowerUpLifeTimer += Time.deltaTime;
            if (activePowerUpLifeTimer >= activePowerUpLifeTime)
            {
                isWD50Active = false;
                wd50Multiplier =1;
                activePowerUpLifeTimer = 0;
            }
        }
    }
    void ShowRandomPowerUpOnScreen()
    {
        powerUpLifeTimeTimer = 0;
        // Integer Random.Range yields 0, 1 or 2, one per case below, so the default branch is not
        // reached.
        int randompowerUpIndex = Random.Range(0, 3);//Max is exclusive

        // Instantiated under the first Canvas found, so the scene must contain one.
        currentSelectedPowerUp = Instantiate(powerUpPrefab, FindObjectOfType<Canvas>().transform);

        // An empty spawn list gives index 0 and the lookup throws, so at least one point is
        // required.
        int randomSpawnPointIndex = Random.Range(0, randomSpawnPoints.Count);

        currentSelectedPowerUp.transform.position = randomSpawnPoints[randomSpawnPointIndex].position;
        switch (randompowerUpIndex)
        {
            case 0:
                
                selectedPowerUp = PowerUps.X5Force;
                currentSelectedPowerUp.GetComponent<Image>().sprite = forcePowUpImg;
                currentSelectedPowerUp.transform.GetChild(1).GetComponent<Text>().text = "X5 FORCE";
                currentSelectedPowerUp.GetComponent<Button>().onClick.RemoveAllListeners();
                currentSelectedPowerUp.GetComponent<Button>().onClick.AddListener(() => { InitializeX5Force(); });
                break;
            case 1:
      
                selectedPowerUp = PowerUps.TitaniumBearings;
                currentSelectedPowerUp.GetComponent<Image>().sprite = MomentumPowUpImg;
                currentSelectedPowerUp.transform.GetChild(1).GetComponent<Text>().text = "TITANIUM BEARINGS";
                currentSelectedPowerUp.GetComponent<Button>().onClick.RemoveAllListeners();
                currentSelectedPowerUp.GetComponent<Button>().onClick.AddListener(() => { InitializeTitaniumBearings(); });
                break;
            case 2:
             
                selectedPowerUp = PowerUps.WD50;
                currentSelectedPowerUp.GetComponent<Image>().sprite = ResistancePowUpImg;
                currentSelectedPowerUp.transform.GetChild(1).GetComponent<Text>().text = "WD50";
                currentSelectedPowerUp.GetComponent<Button>().onClick.RemoveAllListeners();
                currentSelectedPowerUp.GetComponent<Button>().onClick.AddListener(() => { InitializeWD50(); });
                break;
    
            default:
                break;
        }

        isAnyPowerUpShowing = true;
    }
    void InitializeX5Force()
    {
        // Setting the shared timer and lifetime here restarts the countdown for whichever active
        // effect Update checks first. X5 Force gives a factor of 5 for 10 seconds.
        Destroy(currentSelectedPowerUp);
        isX5ForceActive = true;
        x5ForceMultiplier = 5;
        activePowerUpLifeTime = 10;
        activePowerUpLifeTimer = 0;
    }
    void InitializeTitaniumBearings()
    {
        Destroy(currentSelectedPowerUp);
        isTitaniumBearingsActive = true;
        // Factor 3 for 15 seconds, measured on the shared timer.
        titaniumBearingsMultiplier = 3;
        activePowerUpLifeTime = 15;
        activePowerUpLifeTimer = 0;
    }
    void InitializeWD50()
    {
        Destroy(currentSelectedPowerUp);
        // Same factor and duration as Titanium Bearings. isWD50Updated is cleared with each
        // activation.
        wd50Multiplier = 3;
        isWD50Active = true;
        isWD50Updated = false;
        activePowerUpLifeTime = 15;
        activePowerUpLifeTimer = 0;

    }


}
