/*
 * Keeps the most recently awakened instance as a static handle and plays FMOD one-shot events at
 * world positions.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    public void PlayOneShot(FMODUnity.EventReference sound, Vector3 worldPos)
    {
        FMODUnity.RuntimeManager.PlayOneShot(sound, worldPos);
    }
}
