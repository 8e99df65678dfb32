/*
 * Keeps shooters flying across the main menu. After a 2-second start, each spawn coroutine sets
 * spawnNext 16 seconds after its shooter appears, and Update turns that flag into the next
 * coroutine, giving one shooter every 16 seconds. StartGame loads the Action scene.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {

    public GameObject shooter;
    bool spawnNext;
	// Use this for initialization
	void Start () {
        StartCoroutine(StartSpawningShooters());
	}
	
	// Update is called once per frame
	void Update () {
        if (spawnNext)
        {
            spawnNext = false;
            StartCoroutine(SpawnNewShooter());
        }
    }

    IEnumerator StartSpawningShooters()
    {
        yield return new WaitForSeconds(2f);

            Instantiate(shooter, new Vector2(1f, 1f), Quaternion.identity);
            yield return new WaitForSeconds(16f);
            spawnNext = true;
        
    }
    IEnumerator SpawnNewShooter() {
        Instantiate(shooter, new Vector2(1f, 1f), Quaternion.identity);
        yield return new WaitForSeconds(16f);
        spawnNext = true;

    }

    public  void StartGame(){
        Application.LoadLevel("Action");
    }
}
