/*
 * Awake publishes this object as the static Instance and caches its AudioSource; both play methods
 * play their clip on that source with PlayOneShot, so they need Awake to have run first.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects on this object's AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioClip zombieAttackClip;
    public AudioClip zombieDieClip;

    AudioSource audioSource;

    public static AudioManager Instance { get; private set; }

    void Awake()
    {
        // A later Awake on another AudioManager replaces it.
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayZombieAttack()
    {
        audioSource.PlayOneShot(zombieAttackClip);
    }

    public void PlayZombieDie()
    {
        audioSource.PlayOneShot(zombieDieClip);
    }
}
