/*
 * Sets the volume of the AudioSource on its own object.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

    public void SetVolume(float volume){
        audio.volume = volume;
    }
}
