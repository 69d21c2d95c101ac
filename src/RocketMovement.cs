/*
 * Moves a rocket left each frame while the game is RUNNING, at a speed set by its type, and
 * returns it to the GameManager's pool once its trigger touches the left boundary or the floor.
 */
using UnityEngine;

public class RocketMovement : MonoBehaviour
{

    public GameManager Game;
    public enum RocketType { NORMAL, FAST, HOMING };
    public RocketType rocketType;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.currentGameState == GameManager.GameState.RUNNING)
        {
            if (rocketType == RocketType.NORMAL)
            {
           // Speed is in units per second scaled by frame time, so at 60 fps this moves 0.05 units
           // per frame.
           transform.Translate(new Vector2(-3.0f * Time.deltaTime, 0));
            }
               
            else if (rocketType == RocketType.FAST)
            {
          transform.Translate(new Vector2(-4.5f * Time.deltaTime, 0));
            }
               
            else if (rocketType == RocketType.HOMING)
            {
           transform.Translate(new Vector2(-3.0f * Time.deltaTime, 0));
            }
        }
    }

    public void DestroyMe()
    {
        // The pool key is the lowercased type name, so FAST becomes "fast".
        Game.AddRocketToPool(gameObject, rocketType.ToString().ToLower());
    }

    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "LeftBoundary")
        {
            DestroyMe();
        }
        else if (col.tag == "Floor")
        {
            DestroyMe();
        }
    }
}
