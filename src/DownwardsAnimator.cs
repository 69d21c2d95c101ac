using UnityEngine;

public class DownwardsAnimator : MonoBehaviour {

    public bool added;
    public bool goDown;
    public RocketMovement meRocket;
    public GameManager game;

	// SetActive(true) sends OnEnable each time the pool hands the rocket out again.
	void OnEnable () {
        added = false;
        goDown = false;
	}

    public void GoDown(){
        goDown = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (goDown){
            // Update runs every frame while falling; this flag makes each rocket add exactly one
            // point.
            if (!added){
                 game.Score++;
                 added = true;
            }
            // Falls 5 world units per second, independent of frame rate.
            transform.Translate(new Vector2(0.0f,-5.0f * Time.deltaTime));
            
            // Once below y -3 the rocket is handed to DestroyMe.
            if (transform.position.y < -3.0f){
                meRocket.DestroyMe();
            }
        }
	}
}
