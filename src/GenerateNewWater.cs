/*
 * Bobs the object along MoveVector around its starting local position as a sine of level time.
 * When an object tagged Player enters its trigger, it asks RepeatManager for new water at the
 * parent's x, truncated to an int.
 */
using UnityEngine;

public class GenerateNewWater : MonoBehaviour {

    public RepeatBackgroundManager RepeatManager;
    private Vector3 startPosition;
    public bool Move = true;
    public Vector3 MoveVector = Vector3.up;
    public float MoveRange = 0.25f;
    public float MoveSpeed = 0.5f;

	// Use this for initialization
	void Start () {
        startPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
        // With the defaults the offset swings ±0.25 units upward and back, one full cycle about
        // every 12.6 seconds (2π / 0.5).
        if (Move == true)
            transform.localPosition = startPosition + MoveVector * (MoveRange * Mathf.Sin(Time.timeSinceLevelLoad * MoveSpeed));
	}
    void OnTriggerEnter2D(Collider2D col)
    {
        
        if (col.tag == "Player")
        {
            Debug.Log("creating water1");
            RepeatManager.CreateNewWater((int)transform.parent.position.x);
        }
    }
}
