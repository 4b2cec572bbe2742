/*
 * Every plazmaShowTime seconds, spawns a clickable plazma pickup at a random spawn point on the
 * canvas. The pickup shows a countdown and is removed when its short lifetime ends. Clicking it
 * adds one to the TotalPlazma count in PlayerPrefs and refreshes the GameManager label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RandomPlazmaGenerator : MonoBehaviour
{

    public GameObject plazmaPrefab;
    public GameObject currentActivePlazmaObj;

    public float plazmaShowTime=180;//3 minutes
    public float plazmaLifeTime = 6;//6 seconds
    public bool isAnyPlazmaShowing;

    public List<Transform> randomSpawnPoints;

    public float plazmaTimer;
    public float plazmaLifeTimeTimer;

    public float activePowerUpLifeTimer;

    private void Start()
    {
        // Seeds the balance so later reads and the label start from 0.
        if(!PlayerPrefs.HasKey("TotalPlazma"))
        {
            PlayerPrefs.SetInt("TotalPlazma", 0);
        }
        GameManager.instance.totalPlazmaTxt.text = PlayerPrefs.GetInt("TotalPlazma").ToString();
    }

    // Update is called once per frame
    void Update()
    {
        plazmaTimer += Time.deltaTime;
        if(plazmaTimer >=plazmaShowTime)
        {
            ShowRandomPlazmaOnScreen();
            plazmaTimer = 0;
        }

        // The destroyed-object check stops the countdown once a click has removed the pickup.
        if(isAnyPlazmaShowing && currentActivePlazmaObj)
        {
            plazmaLifeTimeTimer += Time.deltaTime;
            currentActivePlazmaObj.transform.GetChild(0).GetComponent<Text>().text =((int)(plazmaLifeTime - plazmaLifeTimeTimer)).ToString();
            // With the default lifetime of 6, the label counts 5, 4, 3, 2, 1, and the pickup is
            // destroyed once the timer reaches 5 seconds.
            if (plazmaLifeTimeTimer >= plazmaLifeTime-1)
            {
                Destroy(currentActivePlazmaObj);
                isAnyPlazmaShowing = false;
                plazmaLifeTimeTimer = 0;
            }
        }


    }
    void ShowRandomPlazmaOnScreen()
    {
        // Reset here because a click destroys the pickup without clearing this timer.
        plazmaLifeTimeTimer = 0;
         currentActivePlazmaObj = Instantiate(plazmaPrefab, FindObjectOfType<Canvas>().transform);

        // Needs at least one spawn point: an empty list gives index 0, and the lookup throws.
        int randomSpawnPointIndex = Random.Range(0, randomSpawnPoints.Count);

        currentActivePlazmaObj.transform.position = randomSpawnPoints[randomSpawnPointIndex].position;

        currentActivePlazmaObj.transform.GetChild(1).GetComponent<Text>().text = "PLAZMA";
        currentActivePlazmaObj.GetComponent<Button>().onClick.RemoveAllListeners();
        currentActivePlazmaObj.GetComponent<Button>().onClick.AddListener(() => { InitializePlazmaClick(); });


        isAnyPlazmaShowing = true;
    }
    void InitializePlazmaClick()
    {
        Destroy(currentActivePlazmaObj);
        PlayerPrefs.SetInt("TotalPlazma", PlayerPrefs.GetInt("TotalPlazma") + 1);
        GameManager.instance.totalPlazmaTxt.text = PlayerPrefs.GetInt("TotalPlazma").ToString();

    }
}
