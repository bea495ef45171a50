using UnityEngine;

/// <summary>
/// Sound effects through the GameMaster's AudioSource, and the music on the camera's.
/// </summary>
public class SoundMaster : MonoBehaviour
{
    private GameMaster gm;
    private AudioSource effects;

    public bool soundOn = true;

    //Clips
    public AudioClip[] soundEffects;
    /// <summary>
    /// 0 the menu music, 1 the game music.
    /// </summary>
    public AudioClip[] music;

    void Awake()
    {
        gm = GetComponent<GameMaster>();
        effects = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Nothing is heard while sound is off.
    /// </summary>
    public void PlaySoundEffect(int i)
    {
        if (soundOn)
        {
            effects.PlayOneShot(soundEffects[i]);
        }
    }

    public void ChangeMusic(int i)
    {
        gm.camMusic.clip = music[i];
        gm.camMusic.Play();
    }
}
