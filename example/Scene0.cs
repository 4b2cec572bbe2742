// Scene 0, as the Unity scene would hold it: the Canvas and its UI, the game's scripts with their inspector values,
// the prefabs, and the buttons wired to the scripts. Each GameObject is named after its field, each button after its click name.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene0
{
    /// <summary>
    /// Runs inside Host.Start and again on each scene reload. Each new GameObject registers itself
    /// with Host, and Host calls Awake on the scripts only after Build returns, so every field set
    /// here is in place before any script runs.
    /// </summary>
    public static void Build()
    {
        // This is the root of the UI: every Text, Image and Button below is parented under it
        // through Child.
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        var ui = canvas.transform;

        var managers = new GameObject("Managers");
        // The game's scripts share this one object. Host calls Awake, Start and Update in object
        // creation order and then in component order, so GameManager runs first each frame, then
        // the other managers, with the Analytics object's scripts after them.
        var game = managers.AddComponent<GameManager>();
        var upgrades = managers.AddComponent<UpgradeManager>();
        var market = managers.AddComponent<PlazmaMarketManager>();
        var powerUps = managers.AddComponent<RandomPowerUpGenerator>();
        var plazma = managers.AddComponent<RandomPlazmaGenerator>();
        var selector = managers.AddComponent<SpinnerSelector>();
        // No field keeps this AdManager; its Awake stores it in AdManager.instance.
        managers.AddComponent<AdManager>();

        var analytics = new GameObject("Analytics");
        // GoogleAnalyticsV4 is added on the same object and handed to AnalyticsManager through its
        // field.
        analytics.AddComponent<AnalyticsManager>().googleAnalytics = analytics.AddComponent<GoogleAnalyticsV4>();

        game.pcModeActive = true;
        game.energyMultiplier = 1;
        game.minSwipeDistX = 50;
        game.minSwipeDistY = 50;
        game.spinnerSelector = selector;
        // Every panel starts inactive, and the example's close command sets all nine inactive
        // again. An empty text keeps a panel's line off the screen even while the panel is shown.
        game.youDontHaveEnoughEnergy = Panel(ui, "youDontHaveEnoughEnergy", "");
        game.upgradePanel = Panel(ui, "upgradePanel", "Upgrades");
        game.youEarnedNewTierLevelPanel = Panel(ui, "youEarnedNewTierLevelPanel", "You earned a new tier level! +3 plazma");
        game.youRestartedGamePanel = Panel(ui, "youRestartedGamePanel", "");
        game.rateusPanel = Panel(ui, "rateusPanel", "Do you like the game? Rate us!");
        game.restartPanel = Panel(ui, "restartPanel", "");
        game.specificPlazmaPanel = Panel(ui, "specificPlazmaPanel", "");
        game.comeBackBonusPanel = Panel(ui, "comeBackBonusPanel", "");
        game.notEnoughPlazmaPanel = Panel(ui, "notEnoughPlazmaPanel", "You dont have enough plazma!");
        game.progress = Image(ui, "progress");
        game.swipeToBegin = Image(ui, "swipeToBegin");
        game.x2BonusBtn = Child(ui, "x2Bonus").AddComponent<Button>();
        game.swinpingDirection = Text(ui, "swinpingDirection", "");
        game.remainingSecondsForStop = Text(ui, "remainingSecondsForStop", "");
        game.RPMText = Text(ui, "RPMText", "");
        game.energyText = Text(ui, "energyText", "");
        game.x2EnergyActiveText = Text(ui, "x2EnergyActiveText", "x2 energy active");
        // Hidden at once, so the screen lists it only after something activates it.
        game.x2EnergyActiveText.gameObject.SetActive(false);
        game.totalPlazmaTxt = Text(ui, "totalPlazmaTxt", "");
        game.totalEnergyText = Text(ui, "totalEnergyText", "");
        game.soundImageHolder = Image(ui, "soundImageHolder");
        // The child Text has the same name, so once its text is set it prints as a
        // soundImageHolder line.
        Text(game.soundImageHolder.transform, "soundImageHolder", "");
        game.forceProgressImg = Image(ui, "forceProgressImg");
        game.momentumProgressImg = Image(ui, "momentumProgressImg");
        game.resistanceProgressImg = Image(ui, "resistanceProgressImg");
        game.x1MultiplierImg = Image(ui, "x1MultiplierImg");
        game.x10MultiplierImg = Image(ui, "x10MultiplierImg");
        game.x100MultiplierImg = Image(ui, "x100MultiplierImg");
        // A Sprite is not a GameObject, so Host does not track it; only the name set here tells
        // these apart.
        game.soundOnSprite = new Sprite { name = "soundOnSprite" };
        game.soundOffSprite = new Sprite { name = "soundOffSprite" };
        game.selectedMultiplierImg = new Sprite { name = "selectedMultiplierImg" };
        game.OtherMultipliersImg = new Sprite { name = "OtherMultipliersImg" };

        upgrades.forceUpgradePriceText = Text(ui, "forceUpgradePriceText", "");
        upgrades.momentumUpgradePriceText = Text(ui, "momentumUpgradePriceText", "");
        upgrades.resistanceUpgradePriceText = Text(ui, "resistanceUpgradePriceText", "");
        upgrades.forceLevelText = Text(ui, "forceLevelText", "");
        upgrades.momentumLevelText = Text(ui, "momentumLevelText", "");
        upgrades.resistanceLevelText = Text(ui, "resistanceLevelText", "");
        upgrades.restartBonusText = Text(ui, "restartBonusText", "");

        market.earn4XMultiplier = 1;
        market.earn50XMultiplier = 1;
        market.earn4XTime = 300;
        market.earn50XTime = 15;

        // Host.Prefab makes assets, so this prefab and its children never get Awake or Update and
        // are not found by FindObjectsOfType. Only copies made by Instantiate enter the scene.
        powerUps.powerUpPrefab = PopUpPrefab("powerUp");
        powerUps.randomSpawnPoints = SpawnPoints(ui, "powerUpSpawnPoint");
        powerUps.forcePowUpImg = new Sprite { name = "forcePowUpImg" };
        powerUps.MomentumPowUpImg = new Sprite { name = "MomentumPowUpImg" };
        powerUps.ResistancePowUpImg = new Sprite { name = "ResistancePowUpImg" };
        powerUps.x5ForceMultiplier = 1;
        powerUps.titaniumBearingsMultiplier = 1;
        powerUps.wd50Multiplier = 1;

        plazma.plazmaPrefab = PopUpPrefab("plazma");
        plazma.randomSpawnPoints = SpawnPoints(ui, "plazmaSpawnPoint");

        // The two prefabs differ only in resistance, 10 and 20.
        selector.spinners = new[] { SpinnerPrefab("spinner0", 10), SpinnerPrefab("spinner1", 20) };

        // The GameObject name is the click name: the click command takes the first active Button
        // with that name, so a name shared by two shown buttons reaches only one of them.
        Button(ui, "x1", upgrades.SetMultiplierToX);
        Button(ui, "x10", upgrades.SetMultiplierTo10X);
        Button(ui, "x100", upgrades.SetMultiplierTo100X);
        Button(ui, "upgradeForce", upgrades.UpgradeForce);
        Button(ui, "upgradeMomentum", upgrades.UpgradeMomentum);
        Button(ui, "upgradeResistance", upgrades.UpgradeResistance);
        Button(ui, "sound", game.OpenCloseSound);
        Button(ui, "restart", game.InitializeRestartPanel);
        // Buttons inside a panel count as on screen only while that panel is active, because Click
        // requires activeInHierarchy.
        Button(game.restartPanel.transform, "restartNow", game.RestartGame);
        Button(game.rateusPanel.transform, "rateNo", game.DontWantToRate);
        Button(game.rateusPanel.transform, "rateLater", game.RemindMeLater);
        Button(game.rateusPanel.transform, "rateNow", game.RateNow);
        Button(ui, "changeSpinner", game.ChangeMySpinner);
        Button(ui, "doubleEnergy", market.SelectDoubleMyEnergy);
        Button(ui, "multiplyBy10", market.SelectMultiplyBy10);
        Button(ui, "earn4x", market.SelectEarn4XFor5Mins);
        Button(ui, "earn50x", market.SelectEarn50XFor15Sec);
        Button(ui, "doubleRestartBonus", market.SelectDoubleRestartBonus);
        Button(game.specificPlazmaPanel.transform, "buy", market.PurchaseLastSelectedItem);
    }

    /// <summary>
    /// Setting parent adds the child to the parent's list, so activeInHierarchy, Destroy and
    /// Instantiate's copy all follow the parent.
    /// </summary>
    static GameObject Child(Transform parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    static Text Text(Transform parent, string name, string text)
    {
        var component = Child(parent, name).AddComponent<Text>();
        component.text = text;
        return component;
    }

    static Image Image(Transform parent, string name) => Child(parent, name).AddComponent<Image>();

    /// <summary>
    /// Each button gets one listener, bound to the given script's method.
    /// </summary>
    static void Button(Transform parent, string name, UnityAction onClick) => Child(parent, name).AddComponent<Button>().onClick.AddListener(onClick);

    // A panel starts inactive and holds its Text as child 0.
    static GameObject Panel(Transform parent, string name, string text)
    {
        var panel = Child(parent, name);
        Text(panel.transform, name, text);
        panel.SetActive(false);
        return panel;
    }

    // A power-up or plazma: an Image and a Button, child 0 the countdown, child 1 the label.
    static GameObject PopUpPrefab(string name)
    {
        // Only the root is flagged as an asset; its children count as assets through Root.
        var prefab = Host.Prefab(name);
        prefab.AddComponent<Image>();
        prefab.AddComponent<Button>();
        Text(prefab.transform, name + "Countdown", "");
        Text(prefab.transform, name + "Label", "");
        return prefab;
    }

    static List<Transform> SpawnPoints(Transform parent, string name)
    {
        var points = new List<Transform>();
        // The points are spaced along x: i = 0, 1, 2 gives x = -300, 0, 300, all at y 400.
        for (int i = 0; i < 3; i++)
        {
            var point = Child(parent, name + i).transform;
            point.position = new Vector3(-300 + 300 * i, 400, 0);
            points.Add(point);
        }
        return points;
    }

    static GameObject SpinnerPrefab(string name, float resistance)
    {
        // Current and default resistance start equal, for example 20 and 20 for spinner1.
        var spinner = Host.Prefab(name).AddComponent<Spinner>();
        spinner.spinner_Momentum = 3600;
        spinner.spinner_Force = 1;
        spinner.spinner_Resistance = resistance;
        spinner.spinner_DEFAULT_RESISTANCE = resistance;
        return spinner.gameObject;
    }
}
