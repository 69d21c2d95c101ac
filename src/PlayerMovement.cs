using UnityEngine;

public class PlayerMovement : MonoBehaviour {

    public GameManager Game;
    public float jumpVelocity = 7.0f;
    bool playing;

    public void StartPlayer(){
        playing = true;
    }

    void Update(){
        if (playing && Input.GetMouseButtonDown(0)){
            // The first tap sets the run going; spawners and rockets wait for RUNNING.
            if (GameManager.currentGameState == GameManager.GameState.STARTED){
                GameManager.currentGameState = GameManager.GameState.RUNNING;
            }else if (GameManager.currentGameState == GameManager.GameState.RUNNING){
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, jumpVelocity);
            }
        }
    }

    // Landing on a rocket sinks it, which scores its point.
    void OnCollisionEnter2D(Collision2D col){
        DownwardsAnimator rocket = col.gameObject.GetComponent<DownwardsAnimator>();
        if (rocket != null){
            rocket.GoDown();
        }
    }

    // EndGame leaves RUNNING, so a run ends once.
    void OnTriggerEnter2D(Collider2D col){
        if (col.tag == "Floor" && GameManager.currentGameState == GameManager.GameState.RUNNING){
            Game.EndGame();
        }
    }
}
