/*
 * Runs a session of rocket spawning from three object pools, each filled with 80 instances at
 * Start. StartGame places five normal rockets in a chain and launches self-restarting coroutines.
 * Only while the static state is RUNNING, these dequeue a rocket and place it a random distance
 * right of the last normal rocket, with its height clamped to a screen band. Rockets return
 * through AddRocketToPool by type name. EndGame sets FINISHED, advances the GUI panel and submits
 * the stored best score, and StartGame counts sessions in PlayerPrefs to request an interstitial
 * on every fourth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Per-type pool size: 80 of each of the three prefabs, 240 objects in all, created up front.
    /// </summary>
    private int poolSize = 80;
    /// <summary>
    /// Pools are FIFO queues; Dequeue on an empty queue throws InvalidOperationException, so
    /// spawning depends on rockets coming back through AddRocketToPool.
    /// </summary>
    public Queue<GameObject> normalRocketPool = new Queue<GameObject>();
    public Queue<GameObject> fastRocketPool = new Queue<GameObject>();
    public Queue<GameObject> homingRocketPool = new Queue<GameObject>();

    int showing_interstial;
    public GUIManager GUI;
    public SoundManager SFX;
    public MusicManager Music;
    public int Score;

    public PlayerMovement player;
    
    public GameObject normalRocket,fastRocket,homingRocket;
    
    public float minScreenX,minScreenY,maxScreenY;
    public float minY,maxY;
    public float minDistance,maxDistance;
    Vector3 lastPosition;
    bool homingRocketFlag;
    /// <summary>
    /// Counter shared by all three spawners and appended to each spawned rocket's name, so names
    /// within a session are distinct.
    /// </summary>
    int count;

    public enum GameState {PAUSED,RUNNING,STARTED,FINISHED};
    /// <summary>
    /// Static, so other components read it without a reference and it keeps its value across scene
    /// reloads.
    /// </summary>
    public static GameState currentGameState;

    /// <summary>
    /// Only normal rockets update this, so fast and homing rockets are placed ahead of the latest
    /// normal rocket, not of each other.
    /// </summary>
    GameObject lastRocket;

    bool createAnother;

    void Start()
    {
        // Seeds the session counter on first launch so StartGame reads 0.
        if (!PlayerPrefs.HasKey("showing_interstial"))
            PlayerPrefs.SetInt("showing_interstial", 0);
        showing_interstial = 0;
        InitPools();
    }

    public void StartGame()
    {
        lastPosition = normalRocket.transform.position;
        currentGameState = GameState.STARTED;
        InitInitialRockets();
        player.StartPlayer();
        StartCoroutine("HomingRocketFlag");
        Music.SetVolume(0.2f);
        StartCoroutine("GenerateANormalRocketTimely");
        StartCoroutine("GenerateAHomingRocketTimely");
        StartCoroutine("GenerateAFastRocketTimely");

        // Stored values cycle 0, 1, 2, 3; the ad is requested only when it reads 3, then the
        // counter wraps to 0 below, giving one request per four StartGame calls.
        if (PlayerPrefs.GetInt("showing_interstial") == 3)
            if (GameObject.Find("GameSettings") != null)
                GameObject.Find("GameSettings").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();

        showing_interstial = PlayerPrefs.GetInt("showing_interstial");
        showing_interstial = (showing_interstial + 1) % 4;
        PlayerPrefs.SetInt("showing_interstial" , showing_interstial);

        print("showing_interstial:="+showing_interstial);

    }

    /// <summary>
    /// Submits the stored best rather than the current Score, and only when an AndroidPlayServices
    /// object exists.
    /// </summary>
    public void SubmitBestScore()
    {
        if (GameObject.Find("AndroidPlayServices") != null)
        {
            string leaderboard = GameObject.Find("GameSettings").GetComponent<GoogleMobileAdsDemoScript>().AndroidLeaderboard;
            GameObject.Find("AndroidPlayServices").GetComponent<PlayGameServicesDemo>().submitScore(PlayerPrefs.GetInt("BestScore"));
        }      
    }

    /// <summary>
    /// Waits a random 20 to 39 seconds (integer Random.Range excludes the max) and sets the flag
    /// only if RUNNING; otherwise it starts a fresh wait.
    /// </summary>
    IEnumerator HomingRocketFlag(){
        yield return new WaitForSeconds(Random.Range(20,40));
        if(currentGameState == GameState.RUNNING){
            homingRocketFlag = true;
        }else{
            StartCoroutine("HomingRocketFlag");
        }
    }

    /// <summary>
    /// FINISHED stops the spawners placing rockets before the next panel is shown and its score
    /// labels filled.
    /// </summary>
    public void EndGame()
    {
        currentGameState = GameState.FINISHED;
        GUI.ShowNextPanel();
        GUI.UpdateEndLabels();
        Music.SetVolume(0.5f);
        SubmitBestScore();            
    }
    
    void InitPools()
    {    
        for (int i = 0; i < poolSize; i++) {
            normalRocketPool.Enqueue(Instantiate(normalRocket) as GameObject);
            fastRocketPool.Enqueue(Instantiate(fastRocket) as GameObject);
            homingRocketPool.Enqueue(Instantiate(homingRocket) as GameObject);
        }        
    }

    public void GenerateNewRocket()
    {

    }

    /// <summary>
    /// Every 0.4 s, while RUNNING, places one normal rocket and makes it the new chain anchor; the
    /// coroutine restarts itself in any state, so it keeps polling through pauses.
    /// </summary>
    IEnumerator GenerateANormalRocketTimely(){
        yield return new WaitForSeconds(0.4f);
        
        if(currentGameState == GameState.RUNNING){
            
            GameObject tmpRocket = normalRocketPool.Dequeue();
            lastPosition = lastRocket.transform.position;  
            // Example: last rocket at (10, 2), distance 3..5, y offset -1..1 gives x in 13..15 and
            // y in 1..3, then y is clamped into minScreenY..maxScreenY.
            Vector3 tempPosition = new Vector3(lastPosition.x+Random.Range(minDistance,maxDistance),Mathf.Clamp(lastPosition.y+Random.Range(minY,maxY),minScreenY,maxScreenY),0.0f);
            tmpRocket.transform.position = tempPosition;
            tmpRocket.SetActive(true);
            lastPosition = tempPosition;             
            tmpRocket.name = "Rocket"+count;
            count++;
            lastRocket = tmpRocket;
        }
        StartCoroutine("GenerateANormalRocketTimely");
    }

    IEnumerator GenerateAHomingRocketTimely(){
        // Integer Random.Range gives a gap of 12 to 19 seconds between homing rockets.
        yield return new WaitForSeconds(Random.Range(12,20));
        if(currentGameState == GameState.RUNNING){
            GameObject tmpRocket = homingRocketPool.Dequeue();
            createAnother = false;
            lastPosition = lastRocket.transform.position;  
            Vector3 tempPosition = new Vector3(lastPosition.x+Random.Range(minDistance,maxDistance),Mathf.Clamp(lastPosition.y+Random.Range(minY,maxY),minScreenY,maxScreenY),0.0f);
            tmpRocket.transform.position = tempPosition;
            tmpRocket.SetActive(true);
            lastPosition = tempPosition;
            tmpRocket.name = "HRocket"+count;
            count++;
        }
        StartCoroutine("GenerateAHomingRocketTimely");
    }

    IEnumerator GenerateAFastRocketTimely(){
        // A gap of 2 to 4 seconds between fast rockets.
        yield return new WaitForSeconds(Random.Range(2,5));
        if(currentGameState == GameState.RUNNING){
            GameObject tmpRocket = fastRocketPool.Dequeue();
            createAnother = false;
            lastPosition = lastRocket.transform.position;  
            Vector3 tempPosition = new Vector3(lastPosition.x+Random.Range(minDistance,maxDistance),Mathf.Clamp(lastPosition.y+Random.Range(minY,maxY),minScreenY,maxScreenY),0.0f);
            tmpRocket.transform.position = tempPosition;
            tmpRocket.SetActive(true);
            lastPosition = tempPosition;
            tmpRocket.name = "FRocket"+count;
            count++;
        }
        StartCoroutine("GenerateAFastRocketTimely");
    }

    /// <summary>
    /// Deactivates the rocket and enqueues it by exact type string; any other string leaves it
    /// inactive and in no pool.
    /// </summary>
    public void AddRocketToPool(GameObject rocket,string type)
    {
        rocket.SetActive(false);
        if(type == "normal"){
            normalRocketPool.Enqueue(rocket);
        }
        if(type == "fast"){
            fastRocketPool.Enqueue(rocket);
        }
        if(type == "homing"){
            homingRocketPool.Enqueue(rocket);
        }
        
    }

    /// <summary>
    /// Builds the opening chain of five normal rockets starting from the normal prefab's position
    /// set by StartGame; each rocket is placed from the previous one, so x grows by
    /// minDistance..maxDistance per step.
    /// </summary>
    void InitInitialRockets(){
        for(int i =0; i< 5;i++){
            GameObject tmpRocket = normalRocketPool.Dequeue();
            Vector3 tempPosition = new Vector3(lastPosition.x+Random.Range(minDistance,maxDistance),Mathf.Clamp(lastPosition.y+Random.Range(minY,maxY),minScreenY,maxScreenY),0.0f);
            tmpRocket.transform.position = tempPosition;
            tmpRocket.SetActive(true);
            lastPosition = tempPosition;
            tmpRocket.name = "Rocket"+count;
            count++;
            lastRocket = tmpRocket;
        }
    }
}
