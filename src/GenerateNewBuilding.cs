using UnityEngine;

public class GenerateNewBuilding : MonoBehaviour {

    public RepeatBackgroundManager RepeatManager;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only the player's collider triggers a new building, placed from this object's x
        // truncated to an int.
        if (col.tag == "Player")
        {
            RepeatManager.CreateNewBuilding((int)transform.position.x);
            
        }
    }
}
