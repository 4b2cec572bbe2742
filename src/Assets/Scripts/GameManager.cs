/*
 * Runs the core loop of a spinner idle game: it spawns the saved spinner, turns swipes or the
 * right-arrow key into a spin whose speed and RPM fall to zero over a time set by the spinner's
 * resistance, and turns that speed into energy each frame. Persistent totals live in PlayerPrefs,
 * with large values kept as decimal strings and parsed into BigInteger on each read, so every
 * write must store the ToString() of a BigInteger. Awake picks the spinner, seeds missing keys and
 * schedules the repeating UI refreshes. Start then grants a bonus from the seconds saved at the
 * last quit. Restarting wipes the prefs except a few kept values, adds the percentage earned from
 * accumulated RPM, and reloads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Events;

public class GameManager : MonoBehaviour
{

    #region Energy Units
    /// <summary>
    /// Base divisor for the energy-type labels in FindMyEnergyType. With 1000 here, the first band
    /// there ends at 1000 * 1000 = 1,000,000 gained energy.
    /// </summary>
    long YOCTO_WATT = 1000L;
    private long ZEPTO_WATT;
    private long ATTO_WATT;
    private long FEMTO_WATT;
    private long PICO_WATT;
    private long NANO_WATT;
    private long MICRO_WATT;
    private long MILI_WATT;
    private long WATT;
    private long KILO_WATT;
    private long MEGA_WATT;
    private long GIGA_WATT;
    private long TERA_WATT;
    private long PETA_WATT;
    private long EXA_WATT;
    private long ZETTA_WATT;
    private long YOTTA_WATT;
    #endregion
    /// <summary>
    /// Set in Awake, so every scene load replaces it with the newest manager. The code reaches
    /// itself and its sibling managers through these static instance fields.
    /// </summary>
    public static GameManager instance;
    public SpinnerSelector spinnerSelector;
    public bool pcModeActive;

    /// <summary>
    /// Per-second energy multiplier. CheckIfX2Active sets it to 2 while the hourly bonus is within
    /// its hour and to 1 after that. Until that first check runs, the Inspector value is used.
    /// </summary>
    public float gainedEnergy;
    public float energyMultiplier;
    public GameObject currentSelectedSpinner;
    public GameObject youDontHaveEnoughEnergy, upgradePanel, youEarnedNewTierLevelPanel, youRestartedGamePanel, rateusPanel, restartPanel, specificPlazmaPanel, comeBackBonusPanel, notEnoughPlazmaPanel;

    [Header("Swipe Vars")]
    public float minSwipeDistY;
    public float minSwipeDistX;
    private Vector2 startPos;
    /// <summary>
    /// Seconds since the rate prompt was last considered. Update calls RateUs each time this
    /// reaches 300 and then sets it back to 0.
    /// </summary>
    public float rateUsTimer;
    /// <summary>
    /// spinnerRemainingSecTimer counts seconds since the last swipe and is set back to 0 when a
    /// swipe applies new speed. rpmTimer paces the once-per-second additions to TourCounter.
    /// </summary>
    private float spinnerRemainingSecTimer, rpmTimer;

    public Spinner currentSelectedSpinnerReferance;

    public Image progress, swipeToBegin;
    public bool isGameStarted;
    public Button x2BonusBtn;
    public Text swinpingDirection, remainingSecondsForStop, RPMText, energyText, x2EnergyActiveText;

    /// <summary>
    /// Current rotation speed in degrees per second, lerped from spinner_Momentum down to 0.
    /// defaultSpeed is the spinner's momentum halved in Awake and is the base that momentum
    /// upgrades add to.
    /// </summary>
    public float speed;
    public float defaultSpeed;
    public float rpm;
    public Text totalPlazmaTxt, totalEnergyText;
    /// <summary>
    /// Pending restart percentage, recomputed every frame as TourCounter / 100. It is added to the
    /// saved RestartBonus only when RestartGame runs.
    /// </summary>
    public BigInteger restartBonus;
    /// <summary>
    /// Sign applied to the y rotation: +1 for a left swipe or the right-arrow key, -1 for a right
    /// swipe.
    /// </summary>
    private int directionOfSpinner;
    float degreesPerRotation = 360f;
    public bool isSwiped;
    private bool canUpdateSpeed;
    /// <summary>
    /// Swipes counted during the current spin. Above 1, it lengthens the stop time through the
    /// resistance / (2 * swipeCounter) term in Update.
    /// </summary>
    private int swipeCounter;
    private float currentEuler, previousEuler, yDegreesPerSecond;
    private float currentRPM;
    public bool canUpdatePowerUps;
    private float swipeMomentBonus;
    /// <summary>
    /// Fractional energy waiting to be banked. Whole units move to the BigInteger totals once this
    /// reaches 1.
    /// </summary>
    private float gained;
    /// <summary>
    /// Progress of the slow-down, from 0 at the latest swipe to 1 at a full stop. Mathf.Lerp clamps
    /// it, so values past 1 keep speed and rpm at 0.
    /// </summary>
    private float t;
    /// <summary>
    /// Latch for the full-turn log: it is set while the angle is between 0 and 300 and cleared once
    /// the angle passes 300, so each crossing logs one time.
    /// </summary>
    private bool canTour;
    /// <summary>
    /// Largest remaining-seconds value shown this session. OnApplicationQuit saves it as
    /// LastQuitTime, and GetLoginBonus reads it back as the offline duration.
    /// </summary>
    private float spinnerRotatingTime;
    public float totalGainedOffline;
    public Image soundImageHolder;
    public Image forceProgressImg;
    public Image momentumProgressImg;
    public Image resistanceProgressImg;
    public Image x1MultiplierImg;
    public Image x10MultiplierImg;
    public Image x100MultiplierImg;
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;
    public Sprite selectedMultiplierImg;
    public Sprite OtherMultipliersImg;

    string gameLink = "www.google.com.tr";
    /// <summary>
    /// Static so it survives the SceneManager.LoadScene call in RestartGame. The new scene's Start
    /// reads it to show the restart panel, then clears it.
    /// </summary>
    public static bool restartedGame;
    /// <summary>
    /// Runs before Start, so the spinner, speeds and pref defaults it sets up are in place before
    /// GetLoginBonus reads them.
    /// </summary>
    private void Awake()
    {
        instance = this;
        // Both branches instantiate the prefab at the saved index. The first branch first stores
        // index 0, so a fresh install gets the first spinner.
        if (!PlayerPrefs.HasKey("SelectedSpinner"))
        {
            PlayerPrefs.SetInt("SelectedSpinner", 0);
            GameObject g = Instantiate(spinnerSelector.spinners[PlayerPrefs.GetInt("SelectedSpinner")]);
            currentSelectedSpinner = g;
            currentSelectedSpinnerReferance = g.GetComponent<Spinner>();
        }
        else
        {
            GameObject g = Instantiate(spinnerSelector.spinners[PlayerPrefs.GetInt("SelectedSpinner")]);
            currentSelectedSpinner = g;
            currentSelectedSpinnerReferance = g.GetComponent<Spinner>();
        }
        // Removing existing listeners first leaves the rewarded-ad request as the only handler,
        // even if this object is set up more than once.
        x2BonusBtn.onClick.RemoveAllListeners();
        x2BonusBtn.onClick.AddListener(() =>
        {
            AdManager.instance.ShowRewardedAd(AdManager.RewardedType.HourlyBonus);
        });

        // Halving the prefab's momentum gives the idle speed. Example: a spinner_Momentum of 100
        // gives speed and defaultSpeed of 50.
        speed = currentSelectedSpinnerReferance.spinner_Momentum / 2f;
        defaultSpeed = speed;

        // Energy totals start as the string "0" so that new BigInteger(...) always has a number to
        // parse. GetLoginBonus and Update parse these keys on their first use.
        if (!PlayerPrefs.HasKey("TotalEnergy"))
        {
            PlayerPrefs.SetString("TotalEnergy", "0");
            PlayerPrefs.SetString("TotalGainedEnergy", "0");
        }

        // RestartBonus is parsed with long.Parse in GetLoginBonus and with double.Parse in Update,
        // so it needs a numeric string from the very first frame.
        if (!PlayerPrefs.HasKey("RestartBonus"))
        {
            PlayerPrefs.SetString("RestartBonus", "0");
        }

        if (!PlayerPrefs.HasKey("TourCounter"))
        {
            PlayerPrefs.SetString("TourCounter", "0");
        }
        
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }

        OpenCloseSoundOnStart();
        // InvokeRepeating looks up methods by their string names, so renaming one of these three
        // methods stops its timer without any compile error. The first calls come 0.1 s after
        // Awake.
        InvokeRepeating("CheckIfX2Active", .1f, 1.5f);
        InvokeRepeating("WriteTotalEnergy", .1f, .35f);
        InvokeRepeating("SetRpmText", .1f, .1f);
    }

    /// <summary>
    /// Toggles the sound setting. The stored value 1 means on, and any other value is treated as
    /// off.
    /// </summary>
    public void OpenCloseSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            CloseSound();
        }
        else
        {
            OpenSound();
        }
    }

    private void OpenSound()
    {
        soundImageHolder.sprite = soundOnSprite;
        // The label text is the Text on the icon's first child, so the icon's hierarchy must keep
        // that child at index 0.
        soundImageHolder.transform.GetChild(0).GetComponent<Text>().text = "Sound ON";
        PlayerPrefs.SetInt("Sound", 1);
    }

    private void CloseSound()
    {
        soundImageHolder.sprite = soundOffSprite;
        soundImageHolder.transform.GetChild(0).GetComponent<Text>().text = "Sound OFF";
        PlayerPrefs.SetInt("Sound", 0);
    }

    /// <summary>
    /// Applies the stored setting without flipping it. Only the icon, its label and the pref are
    /// changed here.
    /// </summary>
    private void OpenCloseSoundOnStart()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            OpenSound();
        }
        else
        {
            CloseSound();
        }
    }

    private void Start()
    {
        // Runs before the first CheckIfX2Active call, so the offline bonus uses the
        // energyMultiplier that was set in the Inspector.
        GetLoginBonus();
        if (restartedGame)
        {
            youRestartedGamePanel.SetActive(true);
            // Shows the total RestartBonus saved by RestartGame, which already includes the
            // percentage just earned.
            youRestartedGamePanel.transform.GetChild(0).GetComponent<Text>().text = "You restarted the game with %" + new BigInteger(PlayerPrefs.GetString("RestartBonus")) + " bonus!";
            UpgradeManager.instance.AnimateSpinner();
            restartedGame = false;
        }
    }

    /// <summary>
    /// Called every 0.1 s. Before the first swipe it blanks both the RPM and countdown labels.
    /// After that it shows the decaying rpm with one decimal.
    /// </summary>
    private void SetRpmText()
    {
        if (!isSwiped)
        {
            RPMText.text = string.Empty;
            remainingSecondsForStop.text = string.Empty;
            return;
        }
        RPMText.text = rpm.ToString("F1");
    }

    /// <summary>
    /// Builds the starting RPM from the momentum level. Each full group of 10 levels in tier k adds
    /// 10 * 0.1 * k, each leftover level adds 0.1 * (tier + 1), and 0.1 is subtracted at the end.
    /// Example: level 23 gives 1.0 + 2.0 + 3 * 0.3 = 3.9, minus 0.1 = 3.8, so currentRPM is 6.8.
    /// The sums are in float, so results can differ from these figures in the last digits.
    /// </summary>
    private void FindRPM()
    {
        float _plus = 0f;
        float _value = .1f;

        #region Brain Explode
        int divideResult;
        int remainResult;
        divideResult = PlayerPrefs.GetInt("MomentumLevel") / 10;
        remainResult = PlayerPrefs.GetInt("MomentumLevel") % 10;
        for (int tier = 1; tier <= divideResult; tier++)
        {
            for (int step = 0; step < 10; step++)
            {
                _plus += _value * (tier);
            }
        }

        for (int i = 0; i < remainResult; i++)
        {
            _plus += _value * (divideResult + 1);
        }
        #endregion

        _plus -= .1f;
        // Titanium bearings scale the whole starting RPM. This is the value that rpm decays from
        // in Update.
        if (RandomPowerUpGenerator.instance.isTitaniumBearingsActive)
        {
            currentRPM = (3 + _plus) * RandomPowerUpGenerator.instance.titaniumBearingsMultiplier;
        }
        else
        {
            currentRPM = 3 + _plus;
        }

        // Level 1 is forced to 3, or to 9 with bearings, instead of the 3.0 the loops would give.
        if (PlayerPrefs.GetInt("MomentumLevel") == 1 && !RandomPowerUpGenerator.instance.isTitaniumBearingsActive)
        {
            currentRPM = 3f;
        }
        else if (PlayerPrefs.GetInt("MomentumLevel") == 1 && RandomPowerUpGenerator.instance.isTitaniumBearingsActive)
        {
            currentRPM = 9f;
        }
        Debug.LogWarning("currentRPM:" + currentRPM);

        // The label is overwritten with rpm by SetRpmText within 0.1 s.
        RPMText.text = currentRPM.ToString("F1");

    }

    /// <summary>
    /// Re-enables power-up updates 0.2 s after a key-press spin. Only the right-arrow path starts
    /// this. Touch swipes do not.
    /// </summary>
    IEnumerator IsSwiped()
    {
        yield return new WaitForSeconds(.2f);
        canUpdatePowerUps = true;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.AndroidBack))
        {
            Application.Quit();
        }

        // Keyboard test path. The right arrow acts like a left swipe, turning with direction +1.
        if (pcModeActive)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                canUpdatePowerUps = false;
                StartCoroutine(IsSwiped());
                isSwiped = true;
                swipeCounter++;
                canUpdateSpeed = true;
                directionOfSpinner = 1;
                // The hint only fades while it is fully opaque. Once DOTween has started lowering
                // its alpha, later swipes skip this.
                if (swipeToBegin.color.a == 1f)
                {
                    swipeToBegin.DOFade(0f, 1f);
                }
                FindRPM();
            }
        }


        // Only the first touch counts. A swipe is judged when that touch ends, by comparing its
        // position with where it began.
        if (Input.touchCount > 0)
        {
            Debug.LogWarning("TOUCHED");
            Touch touch = Input.touches[0];
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    break;
                case TouchPhase.Ended:
                    float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
                    if (swipeDistVertical > minSwipeDistY)
                    {
                        float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
                        if (swipeValue > 0)//up swipe
                        {

                        }
                        else if (swipeValue < 0)//down swipe
                        {

                        }
                    }
                    // A horizontal move larger than minSwipeDistX counts as a swipe. Its sign
                    // picks the direction, and FindRPM resets the starting RPM from the current
                    // momentum level.
                    float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
                    if (swipeDistHorizontal > minSwipeDistX)
                    {
                        float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
                        if (swipeValue > 0)//right swipe
                        {
                            isSwiped = true;
                            swipeCounter++;
                            canUpdateSpeed = true;
                            directionOfSpinner = -1;
                            if (swipeToBegin.color.a == 1f)
                            {
                                swipeToBegin.DOFade(0f, 1f);
                            }
                            FindRPM();
                        }
                        else if (swipeValue < 0)//left swipe
                        {
                            isSwiped = true;
                            swipeCounter++;
                            canUpdateSpeed = true;
                            directionOfSpinner = 1;
                            if (swipeToBegin.color.a == 1f)
                            {
                                swipeToBegin.DOFade(0f, 1f);
                            }
                            FindRPM();
                        }
                    }
                    break;
            }
        }
        rateUsTimer += Time.deltaTime;
        // Offers the rating prompt once every 300 seconds of play. RateUs itself decides whether
        // to show it.
        if (rateUsTimer >= 300f)
        {
            RateUs();
            rateUsTimer = 0f;
        }

        // The z Euler angle wraps between 0 and 360. The latch below logs once each time it climbs
        // to 300 or more after being inside the (0, 300) range.
        currentEuler = Mathf.Abs(currentSelectedSpinner.transform.rotation.eulerAngles.z);

        if (currentEuler >= 300f && canTour)
        {
            Debug.Log("TUR.");

            canTour = false;
        }
        else if (currentEuler < 300f && currentEuler > 0f)
        {
            canTour = true;
        }

        // Every frame, TourCounter is parsed again and the restart percentage and both energy
        // labels are redrawn. Example: a TourCounter of 250 gives a restartBonus of 2.
        restartBonus = new BigInteger(PlayerPrefs.GetString("TourCounter")) / 100;
        WriteRestartBonus();
        FindMyEnergyType();

        if (isSwiped)
        {

            // rpm still holds last frame's value, so when a swipe starts from rest it is 0 here.
            // The swipe counter that was just raised is then set back to 0 in that same frame.
            if (rpm == 0f)
            {
                currentSelectedSpinnerReferance.spinner_Momentum = defaultSpeed;
                swipeCounter = 0;
                canUpdatePowerUps = false;
            }

            spinnerRemainingSecTimer += Time.deltaTime;

            // WD50 multiplies resistance once, and isWD50Updated keeps this from compounding every
            // frame. After the power-up ends, resistance goes back to the default plus the upgrade
            // bonus. The flag stays set here, so that reset repeats each frame in that state.
            if (RandomPowerUpGenerator.instance.isWD50Active && !RandomPowerUpGenerator.instance.isWD50Updated)
            {
                currentSelectedSpinnerReferance.spinner_Resistance = RandomPowerUpGenerator.instance.wd50Multiplier * currentSelectedSpinnerReferance.spinner_Resistance;
                RandomPowerUpGenerator.instance.isWD50Updated = true;
            }
            else if (!RandomPowerUpGenerator.instance.isWD50Active && RandomPowerUpGenerator.instance.isWD50Updated)
            {
                currentSelectedSpinnerReferance.spinner_Resistance = (currentSelectedSpinnerReferance.spinner_DEFAULT_RESISTANCE + UpgradeManager.instance.resistanceUpgradeMultiplier);
            }


            // Stop duration is R/2 seconds, plus R/(2 * swipeCounter) once there have been several
            // swipes. Example: resistance 10 gives 5 s for one swipe and 5 + 10/6 ≈ 6.7 s at three
            // swipes. The countdown shows that duration minus the seconds since the last swipe,
            // and never drops below "0.0".
            if (swipeCounter > 1)
            {
                if (currentSelectedSpinnerReferance.spinner_Resistance / 2f + (currentSelectedSpinnerReferance.spinner_Resistance / (2f * swipeCounter)) - (spinnerRemainingSecTimer) <= 0f)
                {
                    remainingSecondsForStop.text = "0.0";
                }
                else
                {
                    remainingSecondsForStop.text = (currentSelectedSpinnerReferance.spinner_Resistance / 2f + (currentSelectedSpinnerReferance.spinner_Resistance / (2f * swipeCounter)) - (spinnerRemainingSecTimer)).ToString("F1");

                    // The value is parsed back from its one-decimal text, so spinnerRotatingTime
                    // keeps the rounded figure shown on screen.
                    if (spinnerRotatingTime < float.Parse(remainingSecondsForStop.text))
                    {
                        spinnerRotatingTime = float.Parse(remainingSecondsForStop.text);
                    }
                }

                // Adding deltaTime divided by the stop duration makes t reach 1 exactly when the
                // countdown hits zero.
                t += Time.deltaTime / (currentSelectedSpinnerReferance.spinner_Resistance / 2f + (currentSelectedSpinnerReferance.spinner_Resistance / (2f * swipeCounter)));
            }
            else
            {
                if (currentSelectedSpinnerReferance.spinner_Resistance / 2f - (spinnerRemainingSecTimer) <= 0f)
                {
                    remainingSecondsForStop.text = "0.0";
                }
                else
                {
                    remainingSecondsForStop.text = (currentSelectedSpinnerReferance.spinner_Resistance / 2f - (spinnerRemainingSecTimer)).ToString("F1");

                    if (spinnerRotatingTime < float.Parse(remainingSecondsForStop.text))
                    {
                        spinnerRotatingTime = float.Parse(remainingSecondsForStop.text);
                    }
                }

                t += Time.deltaTime / (currentSelectedSpinnerReferance.spinner_Resistance / 2f);
            }

            rpmTimer += Time.deltaTime;
            // Once a second, the truncated rpm is added to TourCounter. Example: an rpm of 6.8
            // adds 6, so about 17 such seconds earn 1% of restart bonus.
            if (rpmTimer >= 1f)
            {
                PlayerPrefs.SetString("TourCounter", (new BigInteger(PlayerPrefs.GetString("TourCounter")) + new BigInteger((long)rpm)).ToString());
                rpmTimer = 0f;
            }
            // A new swipe raises momentum to defaultSpeed + 36 per momentum level, with level 1
            // kept at defaultSpeed. It also zeroes t and the countdown, so the decay restarts from
            // full speed. Example: defaultSpeed 50 at level 5 gives 230.
            if (canUpdateSpeed)
            {
                if (swipeCounter > 1)
                {
                    if (PlayerPrefs.GetInt("MomentumLevel") == 1)
                    {
                        currentSelectedSpinnerReferance.spinner_Momentum = defaultSpeed;
                    }
                    else
                    {
                        currentSelectedSpinnerReferance.spinner_Momentum = defaultSpeed + (PlayerPrefs.GetInt("MomentumLevel") * 36f);
                    }
                }
                else
                {
                    if (PlayerPrefs.GetInt("MomentumLevel") == 1)
                    {
                        currentSelectedSpinnerReferance.spinner_Momentum = defaultSpeed;
                    }
                    else
                    {
                        currentSelectedSpinnerReferance.spinner_Momentum = defaultSpeed + (PlayerPrefs.GetInt("MomentumLevel") * 36f);
                    }
                }

                t = 0f;
                spinnerRemainingSecTimer = 0f;
                canUpdateSpeed = false;
            }

            // Speed and rpm fall linearly with t, reaching 0 together at the end of the stop
            // duration.
            speed = Mathf.Lerp(currentSelectedSpinnerReferance.spinner_Momentum, 0f, t);
            rpm = Mathf.Lerp(currentRPM, 0, t);
            // Each frame adds revolutions (speed / 360) times every active multiplier times
            // deltaTime. Only one of x5 force or titanium bearings applies, and x5 force wins if
            // both are active.
            if (RandomPowerUpGenerator.instance.isX5ForceActive)
            {
                gained += (speed / degreesPerRotation) * energyMultiplier * RandomPowerUpGenerator.instance.x5ForceMultiplier * Time.deltaTime * PlazmaMarketManager.instance.earn4XMultiplier * PlazmaMarketManager.instance.earn50XMultiplier * PlayerPrefs.GetFloat("ForceUpgradeMultiplier", 1f);

                if (gained >= 1f)
                {
                    // Banks the whole units plus the saved restart percentage of them, using
                    // integer division. Example: gained 1.3 with RestartBonus 50 adds 1 + 50 * 1 /
                    // 100 = 1 + 0 = 1 to both totals. gained then becomes (50 * 1 % 100) / 150 ≈
                    // 0.33, which replaces the leftover 0.3.
                    var gainedFromRestart = new BigInteger(PlayerPrefs.GetString("RestartBonus")) * new BigInteger((long)gained) / 100;
                    var convertedGainedValueToBigInteger = new BigInteger((long)gained);
                    Debug.Log("restart gain:" + gainedFromRestart);
                    var allGain = convertedGainedValueToBigInteger + gainedFromRestart;
                    PlayerPrefs.SetString("TotalEnergy", (new BigInteger(PlayerPrefs.GetString("TotalEnergy")) + allGain).ToString());
                    PlayerPrefs.SetString("TotalGainedEnergy", (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) + allGain).ToString());
                    gained = (float)(double.Parse(PlayerPrefs.GetString("RestartBonus")) * (long)gained % 100 / (100 + double.Parse(PlayerPrefs.GetString("RestartBonus")))); //Restart bonus under one energy waits as spin for the next gain
                }
            }
            else if (RandomPowerUpGenerator.instance.isTitaniumBearingsActive)
            {
                // Same banking as the x5 force branch, with the titanium bearings multiplier in
                // its place.
                gained += (speed / degreesPerRotation) * energyMultiplier * RandomPowerUpGenerator.instance.titaniumBearingsMultiplier * Time.deltaTime * PlazmaMarketManager.instance.earn4XMultiplier * PlazmaMarketManager.instance.earn50XMultiplier * PlayerPrefs.GetFloat("ForceUpgradeMultiplier", 1f);

                if (gained >= 1f)
                {
                    var gainedFromRestart = new BigInteger(PlayerPrefs.GetString("RestartBonus")) * new BigInteger((long)gained) / 100;
                    var convertedGainedValueToBigInteger = new BigInteger((long)gained);
                    Debug.Log("restart gain:" + gainedFromRestart);
                    var allGain = convertedGainedValueToBigInteger + gainedFromRestart;
                    PlayerPrefs.SetString("TotalEnergy", (new BigInteger(PlayerPrefs.GetString("TotalEnergy")) + allGain).ToString());
                    PlayerPrefs.SetString("TotalGainedEnergy", (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) + allGain).ToString());
                    gained = (float)(double.Parse(PlayerPrefs.GetString("RestartBonus")) * (long)gained % 100 / (100 + double.Parse(PlayerPrefs.GetString("RestartBonus")))); //Restart bonus under one energy waits as spin for the next gain
                }
            }
            else
            {
                // Same banking with no power-up factor. The hourly x2 still applies through
                // energyMultiplier.
                gained += (speed / degreesPerRotation) * energyMultiplier * Time.deltaTime * PlazmaMarketManager.instance.earn4XMultiplier * PlazmaMarketManager.instance.earn50XMultiplier * PlayerPrefs.GetFloat("ForceUpgradeMultiplier", 1f);

                if (gained >= 1f)
                {
                    var gainedFromRestart = new BigInteger(PlayerPrefs.GetString("RestartBonus")) * new BigInteger((long)gained) / 100;
                    var convertedGainedValueToBigInteger = new BigInteger((long)gained);
                    Debug.Log("restart gain:" + gainedFromRestart);
                    var allGain = convertedGainedValueToBigInteger + gainedFromRestart;
                    PlayerPrefs.SetString("TotalEnergy", (new BigInteger(PlayerPrefs.GetString("TotalEnergy")) + allGain).ToString());
                    PlayerPrefs.SetString("TotalGainedEnergy", (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) + allGain).ToString());
                    gained = (float)(double.Parse(PlayerPrefs.GetString("RestartBonus")) * (long)gained % 100 / (100 + double.Parse(PlayerPrefs.GetString("RestartBonus")))); //Restart bonus under one energy waits as spin for the next gain
                }
            }
            // Bearings also speed up the visible y-axis spin, but the energy rate above uses speed
            // without this extra factor only in the branches where bearings are not active.
            if (RandomPowerUpGenerator.instance.isTitaniumBearingsActive)
            {
                currentSelectedSpinner.transform.Rotate(0f, directionOfSpinner * RandomPowerUpGenerator.instance.titaniumBearingsMultiplier * speed * Time.deltaTime, 0f);
            }
            else
            {
                currentSelectedSpinner.transform.Rotate(0f, directionOfSpinner * speed * Time.deltaTime, 0f);
            }
        }
        if (isGameStarted)
        {


        }
    }


    /// <summary>
    /// Called every 0.35 s to show the spendable total. TotalGainedEnergy, shown by
    /// FindMyEnergyType, is added to alongside it but is never spent.
    /// </summary>
    private void WriteTotalEnergy()
    {
        var value = new BigInteger(PlayerPrefs.GetString("TotalEnergy"));
        CalculateUnitForEnergy(value);

    }

    /// <summary>
    /// Formats the pending restart percentage with a suffix for each power of a thousand, using
    /// truncating BigInteger division. Example: 1,234,567 gives "%1m". Values that match no branch
    /// leave the text unchanged.
    /// </summary>
    private void WriteRestartBonus()
    {
        if (restartBonus < 1000)
        {
            UpgradeManager.instance.restartBonusText.text = "%" + restartBonus;
        }
        else if (restartBonus >= 1000 && restartBonus < 1000000)
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / 1000) + "k";
        }
        else if (restartBonus >= 1000000 && restartBonus < 1000000000)
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / 1000000) + "m";
        }
        else if (restartBonus >= 1000000000 && restartBonus < 1000000000000L)
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / 1000000000) + "b";
        }
        else if (restartBonus >= 1000000000000L && restartBonus < 1000000000000000L)
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / 1000000000000L) + "t";
        }
        else if (restartBonus >= 1000000000000000L && restartBonus < 1000000000000000000L)
        {
            // From this band on, several branches divide the saved RestartBonus rather than the
            // pending restartBonus that chose the band.
            UpgradeManager.instance.restartBonusText.text = "%" + (new BigInteger(PlayerPrefs.GetString("RestartBonus")) / 1000000000000000L) + "q";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000") && restartBonus < new BigInteger("100000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (new BigInteger(PlayerPrefs.GetString("RestartBonus")) / new BigInteger("1000000000000000000")) + "Q";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (new BigInteger(PlayerPrefs.GetString("RestartBonus")) / new BigInteger("1000000000000000000000")) + "s";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (new BigInteger(PlayerPrefs.GetString("RestartBonus")) / new BigInteger("1000000000000000000000000")) + "S";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (new BigInteger(PlayerPrefs.GetString("RestartBonus")) / new BigInteger("1000000000000000000000000000")) + "N";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (new BigInteger(PlayerPrefs.GetString("RestartBonus")) / new BigInteger("1000000000000000000000000000000")) + "D";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (new BigInteger(PlayerPrefs.GetString("RestartBonus")) / new BigInteger("1000000000000000000000000000000000")) + "Ud";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (new BigInteger(PlayerPrefs.GetString("RestartBonus")) / new BigInteger("1000000000000000000000000000000000000")) + "Dd";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / new BigInteger("1000000000000000000000000000000000000000")) + "Td";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / new BigInteger("1000000000000000000000000000000000000000000")) + "Qd";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / new BigInteger("1000000000000000000000000000000000000000000000")) + "Sd";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / new BigInteger("1000000000000000000000000000000000000000000000000")) + "SD";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / new BigInteger("1000000000000000000000000000000000000000000000000000")) + "Od";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / new BigInteger("1000000000000000000000000000000000000000000000000000000")) + "Nd";
        }
        else if (restartBonus >= new BigInteger("1000000000000000000000000000000000000000000000000000000000") && restartBonus < new BigInteger("100000000000000000000000000000000000000000000000000000000000"))
        {
            UpgradeManager.instance.restartBonusText.text = "%" + (restartBonus / new BigInteger("1000000000000000000000000000000000000000000000000000000000")) + "V";
        }
    }

    /// <summary>
    /// Formats a total as "Energy:" plus the truncated quotient and a suffix for each power of a
    /// thousand. Example: 2,500,000 gives "Energy:2m". Values of 10^60 or more match no branch and
    /// leave the text unchanged.
    /// </summary>
    public void CalculateUnitForEnergy(BigInteger value)
    {
        if (value < 1000)
        {
            totalEnergyText.text = "Energy:" + value;
        }
        else if (value >= 1000 && value < 1000000)
        {
            totalEnergyText.text = "Energy:" + (value / 1000) + "k";
        }
        else if (value >= 1000000 && value < 1000000000)
        {
            totalEnergyText.text = "Energy:" + (value / 1000000) + "m";
        }
        else if (value >= 1000000000 && value < 1000000000000L)
        {
            totalEnergyText.text = "Energy:" + (value / 1000000000) + "b";
        }
        else if (value >= 1000000000000L && value < 1000000000000000L)
        {
            totalEnergyText.text = "Energy:" + (value / 1000000000000L) + "t";
        }
        else if (value >= 1000000000000000L && value < 1000000000000000000L)
        {
            totalEnergyText.text = "Energy:" + (value / 1000000000000000L) + "q";
        }
        else if (value >= new BigInteger("1000000000000000000") && value < new BigInteger("1000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000")) + "Q";
        }
        else if (value >= new BigInteger("1000000000000000000000") && value < new BigInteger("1000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000")) + "s";
        }
        else if (value >= new BigInteger("1000000000000000000000000") && value < new BigInteger("1000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000")) + "S";
        }
        else if (value >= new BigInteger("1000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000")) + "N";
        }
        else if (value >= new BigInteger("1000000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000000")) + "D";
        }
        else if (value >= new BigInteger("1000000000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000000000")) + "Ud";

        }
        else if (value >= new BigInteger("1000000000000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000000000000")) + "Dd";
        }
        else if (value >= new BigInteger("1000000000000000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000000000000000")) + "Td";
        }
        else if (value >= new BigInteger("1000000000000000000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000000000000000000")) + "Qd";

        }
        else if (value >= new BigInteger("1000000000000000000000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000000000000000000000")) + "Sd";
        }
        else if (value >= new BigInteger("1000000000000000000000000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000000000000000000000000")) + "SD";
        }
        else if (value >= new BigInteger("1000000000000000000000000000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000000000000000000000000000")) + "Od";
        }
        else if (value >= new BigInteger("1000000000000000000000000000000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000000000000000000000000000000")) + "Nd";
        }
        else if (value >= new BigInteger("1000000000000000000000000000000000000000000000000000000000") && value < new BigInteger("1000000000000000000000000000000000000000000000000000000000000"))
        {
            totalEnergyText.text = "Energy:" + (value / new BigInteger("1000000000000000000000000000000000000000000000000000000000")) + "V";
        }
    }

    /// <summary>
    /// Labels lifetime energy with a watt prefix by comparing it with fixed powers of ten. Example:
    /// 500,000 is below 1,000 * 1000, so it shows 500,000 / 1000 = "500 yoctowatt". The pref is
    /// parsed again for every comparison, every frame.
    /// </summary>
    private void FindMyEnergyType()
    {
        if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < YOCTO_WATT * 1000)
        {
            var toYoctowatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / YOCTO_WATT);
            energyText.text = toYoctowatt.ToString() + " yoctowatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= YOCTO_WATT * 1000 && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < YOCTO_WATT * 1000000)
        {
            var toZeptowatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / 1000000);
            energyText.text = toZeptowatt.ToString() + " zeptowatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= YOCTO_WATT * 1000000 && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < YOCTO_WATT * 1000000000)
        {
            var toAttowatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / 1000000000L);
            energyText.text = toAttowatt.ToString() + " attowatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= YOCTO_WATT * 1000000000 && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < YOCTO_WATT * 1000000000000L)
        {
            var toFemtowatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / 1000000000000L);
            energyText.text = toFemtowatt.ToString() + " femtowatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= YOCTO_WATT * 1000000000000L && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < YOCTO_WATT * 1000000000000000L)
        {
            var toPicowatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / 1000000000000000L);
            energyText.text = toPicowatt.ToString() + " picowatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= YOCTO_WATT * 1000000000000000L && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000"))
        {
            var toNanowatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / 1000000000000000000L);
            energyText.text = toNanowatt.ToString() + " nanowatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000"))
        {
            var toMicrowatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000"));
            energyText.text = toMicrowatt.ToString() + " microwatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000000"))
        {
            var toMiliwatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000000"));
            energyText.text = toMiliwatt.ToString() + " miliwatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000000000"))
        {
            var toWatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000000000"));
            energyText.text = toWatt.ToString() + " watt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000000000000"))
        {
            var toKilowatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000000000000"));
            energyText.text = toKilowatt.ToString() + " kilowatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000000000000000"))
        {
            var toMegawatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000000000000000"));
            energyText.text = toMegawatt.ToString() + " megawatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000000000000000000"))
        {
            var toGigawatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000000000000000000"));
            energyText.text = toGigawatt.ToString() + " gigawatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000000000000000000000"))
        {
            var toTerawatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000000000000000000000"));
            energyText.text = toTerawatt.ToString() + " terawatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000000000000000000000000"))
        {
            var toPetawatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000000000000000000000000"));
            energyText.text = toPetawatt.ToString() + " petawatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000000000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000000000000000000000000000"))
        {
            var toExawatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000000000000000000000000000"));
            energyText.text = toExawatt.ToString() + " exawatt";
        }else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000000000000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000000000000000000000000000000"))
        {
            var toZettawatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000000000000000000000000000000"));
            energyText.text = toZettawatt.ToString() + " zettawatt";
        }
        else if (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) >= new BigInteger("1000000000000000000000000000000000000000000000000000") && new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) < new BigInteger("1000000000000000000000000000000000000000000000000000000"))
        {
            var toYottawatt = (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) / new BigInteger("1000000000000000000000000000000000000000000000000000"));
            energyText.text = toYottawatt.ToString() + " yottawatt";
        }
    }

    /// <summary>
    /// Runs every 1.5 s. Before any bonus has been saved, it returns early and leaves
    /// energyMultiplier as it was. The saved time is parsed with the device's current culture, and
    /// the bonus lasts one hour from that time.
    /// </summary>
    void CheckIfX2Active()
    {
        if (!PlayerPrefs.HasKey("x2SavedTime"))
        {
            return;
        }
        var currentDate = System.DateTime.Now;
        var lastSavedDate = DateTime.Parse(PlayerPrefs.GetString("x2SavedTime"));
        var difference = currentDate - lastSavedDate;
        if (difference.TotalHours >= 1d)
        {
            energyMultiplier = 1f;
            instance.x2EnergyActiveText.gameObject.SetActive(false);
        }
        else
        {
            energyMultiplier = 2f;
            instance.x2EnergyActiveText.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Offline reward = saved seconds × energy per second ÷ 2. The rate is the base (speed / 360)
    /// times every multiplier, plus RestartBonus / 100 of that base. Example: speed 50, multipliers
    /// 1, RestartBonus 20 gives about 0.139 + 0.028 ≈ 0.167 per second, so 30 saved seconds give 2
    /// energy after truncation.
    /// </summary>
    public void GetLoginBonus()
    {
        if (!PlayerPrefs.HasKey("LastQuitTime"))
        {
            return;
        }

        var seconds = PlayerPrefs.GetFloat("LastQuitTime");
        var energyCountThatGainedInOneSec = ((instance.speed / degreesPerRotation) * instance.energyMultiplier) * PlazmaMarketManager.instance.earn4XMultiplier * PlazmaMarketManager.instance.earn50XMultiplier * PlayerPrefs.GetFloat("ForceUpgradeMultiplier", 1f) + (long.Parse(PlayerPrefs.GetString("RestartBonus"))) / 100f * (instance.speed / degreesPerRotation) * instance.energyMultiplier * PlazmaMarketManager.instance.earn4XMultiplier * PlazmaMarketManager.instance.earn50XMultiplier * PlayerPrefs.GetFloat("ForceUpgradeMultiplier", 1f);
        totalGainedOffline = seconds * energyCountThatGainedInOneSec / 2;

        Debug.LogWarning("EnergyCountThatGainedInOneSec:" + energyCountThatGainedInOneSec);
        var gainedOfflineEnergy = new BigInteger((long)totalGainedOffline);

        Debug.LogWarning("gainedOffline:" + gainedOfflineEnergy);

        PlayerPrefs.SetString("TotalEnergy", (new BigInteger(PlayerPrefs.GetString("TotalEnergy")) + gainedOfflineEnergy).ToString());
        PlayerPrefs.SetString("TotalGainedEnergy", (new BigInteger(PlayerPrefs.GetString("TotalGainedEnergy")) + gainedOfflineEnergy).ToString());
        // Amounts below one whole unit have already added zero, so nothing more is done and no
        // panel is shown.
        if ((int)totalGainedOffline == 0)
        {
            return;
        }
        comeBackBonusPanel.SetActive(true);
        comeBackBonusPanel.transform.GetChild(0).GetComponent<Text>().text = "You got " + gainedOfflineEnergy + " energy from being offline!";
        UpgradeManager.instance.AnimateSpinner();
    }
    /// <summary>
    /// Saves the longest countdown value seen this session, not wall-clock time. GetLoginBonus
    /// treats it as seconds of offline spinning on the next launch.
    /// </summary>
    private void OnApplicationQuit()
    {
        Debug.LogWarning("SPINNER ROTATING TIME:" + spinnerRotatingTime);
        PlayerPrefs.SetFloat("LastQuitTime", spinnerRotatingTime);
    }

    /// <summary>
    /// Values to keep are read before DeleteAll, which clears every other key, including
    /// TourCounter, Sound and SelectedSpinner. Awake puts those back to their defaults after the
    /// reload. Example: a saved RestartBonus of 20 plus a pending 15 becomes 35.
    /// </summary>
    public void RestartGame()
    {
        var rateusValue = PlayerPrefs.GetInt("RateUs");
        var totalPlazma = PlayerPrefs.GetInt("TotalPlazma");
        var forceLevel = PlayerPrefs.GetInt("ForceLevel");
        var momentumLevel = PlayerPrefs.GetInt("MomentumLevel");
        var resistanceLevel = PlayerPrefs.GetInt("ResistanceLevel");
        var restartValue = new BigInteger(PlayerPrefs.GetString("RestartBonus"));
        PlayerPrefs.DeleteAll();
        // The old upgrade levels are kept under new Last* keys, while the live level keys stay
        // deleted.
        PlayerPrefs.SetInt("LastForceLevel", forceLevel);
        PlayerPrefs.SetInt("LastMomentumLevel", momentumLevel);
        PlayerPrefs.SetInt("LastResistanceLevel", resistanceLevel);
        UpgradeManager.instance.SetUpgradeLevelsToTexts();
        PlayerPrefs.SetInt("TotalPlazma", totalPlazma);
        PlayerPrefs.SetInt("RateUs", rateusValue);
        PlayerPrefs.SetString("RestartBonus", (restartValue + restartBonus).ToString());
        // The static flag is set before the reload so the new scene's Start shows the restart
        // summary.
        restartedGame = true;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// RateUs pref: -1 means declined and 1 means rated, and both stop the prompt. 0 or unset lets
    /// it show again at the next 300-second check.
    /// </summary>
    public void RateUs()
    {
        if (PlayerPrefs.GetInt("RateUs") == -1 || PlayerPrefs.GetInt("RateUs") == 1)
        {
            //dont show popup.
        }
        else
        {
            rateusPanel.SetActive(true);
            UpgradeManager.instance.AnimateSpinner();
        }
    }

    public void DontWantToRate()
    {
        //not rate it.
        PlayerPrefs.SetInt("RateUs", -1);
        UpgradeManager.instance.AnimateSpinnerToFirstPos();
        rateusPanel.SetActive(false);
    }

    /// <summary>
    /// Storing 0 keeps the prompt eligible, so it comes back after another 300 seconds.
    /// </summary>
    public void RemindMeLater()
    {
        PlayerPrefs.SetInt("RateUs", 0);
        UpgradeManager.instance.AnimateSpinnerToFirstPos();
        rateusPanel.SetActive(false);
    }

    public void RateNow()
    {
        PlayerPrefs.SetInt("RateUs", 1);
        UpgradeManager.instance.AnimateSpinnerToFirstPos();
        rateusPanel.SetActive(false);
        Application.OpenURL(gameLink);
    }

    /// <summary>
    /// Shows both the percentage the player would add now and the percentage already saved, so the
    /// player can compare them before calling RestartGame.
    /// </summary>
    public void InitializeRestartPanel()
    {
        restartPanel.SetActive(true);
        var restartPanelText = restartPanel.transform.GetChild(0).GetComponent<Text>();
        restartPanelText.text = "You will get %" + restartBonus + " bonus if you choose to restart now. \n Current bonus: %" + new BigInteger(PlayerPrefs.GetString("RestartBonus"));
    }

    /// <summary>
    /// Stops the spin logic and swaps in the prefab at index 1, whatever the saved selection is.
    /// The SelectedSpinner pref and defaultSpeed are left unchanged, so the next Awake spawns the
    /// saved spinner again.
    /// </summary>
    public void ChangeMySpinner()
    {
        isSwiped = false;
        Destroy(currentSelectedSpinner);


        GameObject spinner = Instantiate(spinnerSelector.spinners[1]);
        currentSelectedSpinner = spinner;
        currentSelectedSpinnerReferance = spinner.GetComponent<Spinner>();
    }

}
