using UnityEngine;

public class FollowCamera : MonoBehaviour {

	// Transform the camera follows.
	public Transform target;

	// Approximate time the camera takes to reach the target.
	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;

	// Update is called once per frame
	void Update() {
		// The camera holds still while paused or after the game has finished.
		if(GameManager.currentGameState == GameManager.GameState.RUNNING || GameManager.currentGameState == GameManager.GameState.STARTED){
            if (target)
            {
                // Tracks only when the target is to the right of the camera, so backward moves
                // don't pull it left.
                if (target.position.x > transform.position.x){
                    Vector3 point = camera.WorldToViewportPoint(target.position);
                    // Offset from the viewport centre to the target, measured at the target's
                    // depth.
                    Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
                    Vector3 destination = transform.position + delta;

                    // Height is pinned at 1, so only horizontal tracking takes effect.
                    destination.y = 1.0f;
               
                    transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
                }
            }
        }
	}
}
