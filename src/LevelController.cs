/*
 * Runs the day and wave cycle as a scene-wide singleton. StartLevel launches coroutines that spawn
 * asteroids, screamers, shooters and scanners, raising the matching Left counters; each coroutine
 * clears its Spawning flag when it finishes. Update waits until every flag is false, every counter
 * is zero and waveCheck is set. It then pays taxes once and runs WaveStartCheck. After that it
 * either moves to the next wave or stops at a story or maintenance panel until StartAction or
 * StartDay sets the flags again. Each city adds itself to citiesLeft, and when citiesLeft drops
 * below one the game ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; the city scripts and panels read the wave, day and city count through it.
    /// </summary>
    public static LevelController instance = null;
    public int citiesLeft;

    public Text levelText;
    public GameObject roid;
    public GameObject bigRoid;

    public GameObject screamer;
    public GameObject shooter;
    public GameObject scanner;
    public Animator daytimeBackground;
    public Animator[] cityLights;

    public GameObject gameOverPanel;
    public GameObject storyPanel;

    /// <summary>
    /// Mean seconds between asteroid spawns. Each wave at 5 or later multiplies it by
    /// spawnIncreaseRate, so 1 becomes 0.96 and then 0.9216.
    /// </summary>
    public float spawnDelay = 1f;
    public float spawnVariationPercent = 0.1f;
    public float spawnIncreaseRate = 0.96f;
    [HideInInspector]
    public bool startNewLevel;
    /// <summary>
    /// Starts true so nothing is charged before the first wave; it becomes false when a wave starts
    /// and is paid when that wave is cleared.
    /// </summary>
    bool taxesPaid = true;

    [HideInInspector]
    public bool dayInProgress;
    public int currentDay;
    public int currentWave;
    /// <summary>
    /// A wave's place within its half of the day, used by the spawn formulas: waves 1 to 3 keep
    /// their number, and waves 4 and 5 become 1 and 2.
    /// </summary>
    public int dayWave;

    private float fallingSpawnRange;
    private float fallingSpawnHeight;

    public bool roidsSpawning;
    public bool screamersSpawning;
    public bool shootersSpawning;
    public bool scannersSpawning;

    public int shootersLeft;
    public int scannersLeft;
    public int roidsLeft;
    public int screamersLeft;

    ActionController actionController;
    bool gameOver;
    /// <summary>
    /// Lets the end-of-wave block in Update run once per wave. StartNewWave, StartAction and
    /// StartDay set it, and the block clears it.
    /// </summary>
    bool waveCheck;


    void Awake(){
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }


        fallingSpawnRange = 7.5f;
        fallingSpawnHeight = 7.0f;
        currentDay = 1;
        currentWave = 0;
        shootersLeft = 0;
        scannersLeft = 0;
        roidsLeft = 0;
        screamersLeft = 0;
        actionController = GetComponent<ActionController> ();
    }

    void Update(){
        //if there are no other waves, time to move on
        if ((!roidsSpawning)&&(!screamersSpawning)&&(!shootersSpawning)&&(!scannersSpawning)
            &&(shootersLeft==0)&&(scannersLeft==0)&&(roidsLeft==0)&&(screamersLeft==0)
            && waveCheck) {
            // Taxes are owed only between a wave's start and its clearing, so they are charged
            // once per wave.
            if (taxesPaid == false) {
                actionController.PayTaxes();
                taxesPaid = true;
            }
            WaveStartCheck();
            // When WaveStartCheck opened a panel, dayInProgress stays false, and waveCheck is
            // still cleared below. Nothing moves until StartAction or StartDay sets those flags
            // again.
            if (dayInProgress) {
                // The wave number stops at 5. Wave 1 starts on the next frame, and later waves
                // start after a 2-second delay.
                if (currentWave < 5) {
                    currentWave++;
                }
                if (currentWave == 1) {
                    startNewLevel = true;
                } else {
                    StartCoroutine (StartLevelDelay ());
                }
                dayInProgress = false;
            }
            waveCheck = false;
        }
        // The gameOver flag keeps GameOver from being started again on later frames.
        if (citiesLeft < 1 && !gameOver) {
            GameOver ();
        }
        if (startNewLevel) {
            // Starting a wave marks taxes as owed for it.
            taxesPaid = false;
            startNewLevel = false;
            StartNewWave ();
        }
    }

    void WaveStartCheck(){
        // The order of tests matters. From wave 5 the maintenance panel opens. After wave 3 of day
        // 1, and at wave 0 of days 2 to 4, the story panel opens unless the day is already
        // running. Otherwise the day continues. Example: after day 1 wave 3 the story panel opens;
        // when StartAction sets dayInProgress, the next check falls through and wave 4 starts.
        if (currentWave >= 5) {
            StartCoroutine (DelayCityPanel ());
        }else if ((currentDay == 1 )&& (currentWave == 3)&& !dayInProgress){
            storyPanel.SetActive(true);
        }else if ((currentDay == 2 || currentDay == 3 || currentDay == 4)&&(currentWave == 0)&& !dayInProgress){
            storyPanel.SetActive(true);
        } else {
            dayInProgress = true;
        }
    }

    public void StartDay(){
        // Moves to the next day at wave 0 and sets waveCheck, so the next Update runs
        // WaveStartCheck, which shows the story panel on days 2 to 4.
        currentDay++;
        currentWave = 0;
        actionController.StartDay();
        waveCheck = true;
    }

    public void StartGame(){
        // Advances the day like StartDay but leaves waveCheck unset, so Update's end-of-wave block
        // waits for StartAction or StartDay.
        currentDay++;
        currentWave = 0;
        actionController.StartDay();
    }
    public void StartAction(){
        dayInProgress = true;
        waveCheck = true;
    }

    public void StartNewWave(){
        // All four spawning flags are raised before any spawner runs, so Update cannot treat the
        // wave as cleared while spawning is under way. Wave 1 skips the repair cycle.
        roidsSpawning = true;
        screamersSpawning = true;
        shootersSpawning = true;
        scannersSpawning = true;
        waveCheck = true;
        if (currentWave != 1) {
            actionController.WaveRepairCycle ();
        }
        StartLevel();
    }

    IEnumerator StartLevelDelay(){
        yield return new WaitForSeconds(2f);
        startNewLevel = true;
    }

    IEnumerator DelayCityPanel(){
        yield return new WaitForSeconds(2f);
        actionController.maintenancePanel.SetActive (true);
        actionController.maintenancePanel.GetComponent<MaintenancePanel>().OpenMaintPanel();
    }


	void StartLevel () {
        WaveSetup ();
        StartCoroutine (AnnounceLevel ());
        StartCoroutine (SpawnRoids ());
        StartCoroutine (SpawnScreamers ());
        StartCoroutine (SpawnShooters ());
        StartCoroutine (SpawnScanners ());
    }

    void WaveSetup (){
        // Example: wave 5 gives dayWave 2. Waves 1 and 4 also switch the city lights off and on.
        if (currentWave > 3) {
            dayWave = currentWave - 3;
        } else {
            dayWave = currentWave;
        }
        if (currentWave == 1) {
            daytimeBackground.SetTrigger ("wave1");
            foreach (Animator light in cityLights) {
                light.SetTrigger ("lightsOff");
            }
        } 
        if (currentWave == 2) {
            daytimeBackground.SetTrigger ("wave2");
        }
        if (currentWave == 3) {
            daytimeBackground.SetTrigger ("wave3");
        }
        if (currentWave == 4) {
            daytimeBackground.SetTrigger ("wave4");
            foreach (Animator light in cityLights) {
                light.SetTrigger ("lightsOn");
            }
        }
    }



    IEnumerator SpawnRoids (){
        // The integer Random.Range leaves out its upper bound. Example, day 4: Range(2, 4) gives 2
        // or 3, so 8 or 9 asteroids, plus 2 for each dayWave past the first.
        int totalRoids = 6+Random.Range(Mathf.RoundToInt (currentDay*.5f), currentDay);
        totalRoids = totalRoids + ((dayWave-1) * 2);

        float spawnVariation = spawnDelay * spawnVariationPercent;

        int chanceBigRoid = 0;
        // Big asteroids appear only once currentDay + dayWave exceeds 4. Example, day 3 dayWave 2:
        // (0 + 1) * 2 = 2, so a roll in 0 to 51 below 2 spawns a big one, 2 chances in 52.
        if (currentDay + dayWave > 4) {
            chanceBigRoid = ((currentDay - 3) + (dayWave - 1)) * 2;
        }
        int chanceSmallRoid = 50;


        // Every spawner waits the same 3 seconds, which leaves time for the wave announcement.
        yield return new WaitForSeconds(3f);

        for (int i = 0; i < totalRoids; i++) {

            int dice = Random.Range (0, (chanceBigRoid + chanceSmallRoid));
            if (dice < chanceBigRoid) {
                Vector2 roidDrop = new Vector2 (Random.Range (-fallingSpawnRange, fallingSpawnRange), fallingSpawnHeight);
                GameObject newRoid = Instantiate (bigRoid, roidDrop, Quaternion.identity) as GameObject;
                newRoid.GetComponent<SimpleRoid> ().roidAngle = Random.Range (-20, 20);
                
            } else {
                Vector2 roidDrop = new Vector2 (Random.Range (-fallingSpawnRange, fallingSpawnRange), fallingSpawnHeight);
                GameObject newRoid = Instantiate (roid, roidDrop, Quaternion.identity) as GameObject;
                newRoid.GetComponent<SimpleRoid> ().roidAngle = Random.Range (-20, 20);

            }

            // Counted at spawn, so Update waits for this asteroid as well.
            roidsLeft++;

            // With the defaults, each gap falls between 0.9 and 1.1 seconds.
            float yieldtime = Random.Range((spawnDelay-spawnVariation), (spawnDelay + spawnVariation));
            yield return new WaitForSeconds (yieldtime);

        }
        roidsSpawning = false;
        // Only waves 5 and later shorten the delay, and they do it after their asteroids are out,
        // so the change applies from the next wave.
        if (currentWave >= 5) {
            spawnDelay = spawnDelay * spawnIncreaseRate;
        }



    }

    IEnumerator AnnounceLevel(){
        yield return new WaitForSeconds (1f);
        // The day line is written only on wave 1; the wave line is appended to it, and the whole
        // text is cleared 2 seconds later.
        if (currentWave == 1) {
            levelText.text = "Day " + currentDay + "\n";
        }
        levelText.text = levelText.text + "Wave " + currentWave;
        yield return new WaitForSeconds (2f);
        levelText.text = string.Empty;

    }
    IEnumerator SpawnScreamers (){
        // Screamers start on day 3. Example: day 3 gives base 1 and spread 0, so one screamer; day
        // 10 gives base 4 and spread 1, so Range(3, 5) gives 3 or 4.
        if (currentDay < 3) {
            screamersSpawning = false;
            yield break;
        }

        int roidCount = 6 * currentDay + ((dayWave - 1)*2);
        int baseScreamers = Mathf.RoundToInt(Mathf.Pow((currentDay - 2 ), 0.7f));
        int varScreamers = Mathf.RoundToInt(Mathf.Pow((currentDay - 2 ), 0.2f)) - 1;
        int totalScreamers = Mathf.RoundToInt (Random.Range ((baseScreamers - varScreamers), (baseScreamers + varScreamers)));
        // The estimated wave length, roidCount times spawnDelay, is shared among the screamers.
        // Example: day 3 dayWave 1 gives 18 seconds for one screamer, so it waits between 1 and 17
        // seconds.
        float maxDelay = (roidCount * spawnDelay) / totalScreamers;
        yield return new WaitForSeconds (3f);

        for (int i = 0; i < totalScreamers; i++) {
            yield return new WaitForSeconds (Random.Range (1f, (maxDelay-1f)));
            Vector2 screamerDrop = new Vector2 (Random.Range (-fallingSpawnRange, fallingSpawnRange), fallingSpawnHeight+1f);
            Instantiate (screamer, screamerDrop, Quaternion.identity);
            screamersLeft ++;
            StatsTracker.instance.totalScreamers++;
        }
        screamersSpawning = false;

    }

    IEnumerator SpawnShooters (){
        // Shooters start on day 4. In waves 4 and later the formula uses currentDay - 4, so on day
        // 4 those waves get zero shooters and the loop does not run.
        if (currentDay < 4) {
            shootersSpawning = false;
            yield break;
        }

        int roidCount = 6 * currentDay + ((dayWave - 1)*2);

        int baseShooters;
        int varShooters;
        if (currentWave >= 4) {
            baseShooters = Mathf.RoundToInt (Mathf.Pow ((currentDay - 4), 0.65f));
            varShooters = Mathf.RoundToInt (Mathf.Pow ((currentDay - 4), 0.2f)) - 1;
        } else {
            baseShooters = Mathf.RoundToInt (Mathf.Pow ((currentDay - 3), 0.65f));
            varShooters = Mathf.RoundToInt (Mathf.Pow ((currentDay - 3), 0.2f)) - 1;

        }
        int totalShooters = Mathf.RoundToInt (Random.Range ((baseShooters - varShooters), (baseShooters + varShooters)));
        float maxDelay = (roidCount * spawnDelay) / totalShooters;
        yield return new WaitForSeconds (3f);

        for (int i = 0; i < totalShooters; i++) {
            yield return new WaitForSeconds (Random.Range (3f, (maxDelay-3f)));
            Instantiate (shooter, new Vector2 (1f, 1f), Quaternion.identity);
            shootersLeft ++;
            StatsTracker.instance.totalShooters ++;
        }
        shootersSpawning = false;

    }
    IEnumerator SpawnScanners (){

        // Scanners come from day 5, or on day 4 when dayWave is at least 3. Waves before 4 use
        // currentDay - 4 and later waves use currentDay - 3.
        if (currentDay < 4 || (currentDay == 4 && dayWave < 3)) {
            scannersSpawning = false;
            yield break;
        }
        int roidCount = 6 * currentDay + ((dayWave - 1)*2);
        int baseScanners;
        int varScanners;
        if (currentWave < 4) {
            baseScanners = Mathf.RoundToInt (Mathf.Pow ((currentDay - 4), 0.65f));
            varScanners = Mathf.RoundToInt (Mathf.Pow ((currentDay - 4), 0.2f)) - 1;
        } else {
            baseScanners = Mathf.RoundToInt (Mathf.Pow ((currentDay - 3), 0.65f));
            varScanners = Mathf.RoundToInt (Mathf.Pow ((currentDay - 3), 0.2f)) - 1;
        }
        int totalScanners = Mathf.RoundToInt (Random.Range ((baseScanners - varScanners), (baseScanners + varScanners)));
        float maxDelay = (roidCount * spawnDelay) / totalScanners;
        yield return new WaitForSeconds (3f);

        for (int i = 0; i < totalScanners; i++) {
            yield return new WaitForSeconds (Random.Range (3f, (maxDelay-3f)));
            Instantiate (scanner, new Vector2 (1f, 1f), Quaternion.identity);
            scannersLeft ++;
            StatsTracker.instance.totalScanners ++;
            // Each pass spawns a pair of scanners 1 second apart, so the count and scannersLeft
            // rise by two per pass.
            yield return new WaitForSeconds (1f);
            Instantiate (scanner, new Vector2 (1f, 1f), Quaternion.identity);
            scannersLeft ++;
            StatsTracker.instance.totalScanners ++;
        }
        scannersSpawning = false;

    }
    void GameOver(){
        // Disabling ActionController stops player actions. The coroutine then shows the game-over
        // panel and sends in a final group of enemies behind it.
        actionController.enabled = false;
        gameOver = true;
        StartCoroutine (endGameAnimations ());
    }

    IEnumerator endGameAnimations(){
        yield return new WaitForSeconds(2f);
        gameOverPanel.SetActive(true);
        gameOverPanel.GetComponent<GameOverPanel>().UpdatePanel();
        Instantiate (shooter, new Vector2 (1f, 1f), Quaternion.identity);
        yield return new WaitForSeconds (0.5f);
        Instantiate (scanner, new Vector2 (1f, 1f), Quaternion.identity);
        yield return new WaitForSeconds (0.5f);
        Instantiate (scanner, new Vector2 (1f, 1f), Quaternion.identity);
        yield return new WaitForSeconds (0.5f);
        Vector2 screamerDrop = new Vector2 (Random.Range (-fallingSpawnRange, fallingSpawnRange), fallingSpawnHeight+1f);
         Instantiate (screamer, screamerDrop, Quaternion.identity);
        yield return new WaitForSeconds (0.5f);
        screamerDrop = new Vector2 (Random.Range (-fallingSpawnRange, fallingSpawnRange), fallingSpawnHeight+1f);
        Instantiate (screamer, screamerDrop, Quaternion.identity);
        yield return new WaitForSeconds (0.5f);
        screamerDrop = new Vector2 (Random.Range (-fallingSpawnRange, fallingSpawnRange), fallingSpawnHeight+1f);
        Instantiate (screamer, screamerDrop, Quaternion.identity);
        yield return new WaitForSeconds (0.5f);
        screamerDrop = new Vector2 (Random.Range (-fallingSpawnRange, fallingSpawnRange), fallingSpawnHeight+1f);
        Instantiate (screamer, screamerDrop, Quaternion.identity);
    }


}
