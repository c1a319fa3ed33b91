using UnityEngine;

public class AudioManager : MonoBehaviour
{
    // Singleton instance
    public static AudioManager Instance { get; private set; }

    // Audio sources for background music and sound effects
    [Header("Audio Sources")]
    [SerializeField] private AudioSource musicSource;
    [SerializeField] private AudioSource sfxSource;

    // Audio clips for background music and sound effects
    [Header("Audio Clips")]
    [SerializeField] private AudioClip[] bgmClips;
    [SerializeField] private AudioClip[] sfxClips;

    // Awake is called when the script instance is being loaded
    private void Awake()
    {
        // Ensure there is only one instance of the AudioManager
        if (Instance == null)
        {
            Instance = this;
            // The first instance survives scene loads; any later copy, such as one placed in
            // another scene, destroys itself.
            DontDestroyOnLoad(gameObject); // Don't destroy this object when changing scenes
        }
        else
        {
            Destroy(gameObject); // Destroy duplicate AudioManager instances
        }
    }

    // Method to play background music
    public void PlayMusic(string musicName)
    {
        // Find the music clip with the given name
        AudioClip musicClip = GetAudioClip(bgmClips, musicName);
        if (musicClip != null)
        {
            musicSource.clip = musicClip; // Set the music clip
            musicSource.loop = true; // Loop the music
            musicSource.Play(); // Play the music
        }
    }

    // Method to stop background music
    public void StopMusic()
    {
        if (musicSource.isPlaying)
        {
            musicSource.Stop(); // Stop the music
        }
    }

    // Method to adjust the music volume
    public void SetMusicVolume(float volume)
    {
        // Volumes are clamped to 0..1; for example 1.4 becomes 1 and -0.2 becomes 0.
        musicSource.volume = Mathf.Clamp01(volume); // Set the music volume
    }

    // Method to play a sound effect
    public void PlaySFX(string sfxName)
    {
        // Find the sound effect clip with the given name
        AudioClip sfxClip = GetAudioClip(sfxClips, sfxName);
        if (sfxClip != null)
        {
            // PlayOneShot lets effects overlap on one source without replacing the music clip.
            sfxSource.PlayOneShot(sfxClip); // Play the sound effect
        }
    }

    // Method to adjust the sound effect volume
    public void SetSFXVolume(float volume)
    {
        sfxSource.volume = Mathf.Clamp01(volume); // Set the sound effect volume
    }

    // Helper method to retrieve an audio clip by name from an array
    private AudioClip GetAudioClip(AudioClip[] clips, string clipName)
    {
        foreach (AudioClip clip in clips)
        {
            // A null slot in the array would throw here.
            if (clip.name == clipName)
            {
                return clip; // Return the audio clip if found
            }
        }
        return null; // Return null if the audio clip is not found
    }
}
