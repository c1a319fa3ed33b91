/*
 * Plays the game's sounds through FMOD Studio from one object that survives scene loads. Start
 * creates a single background-music event instance and keeps it in a field, so SetBgmArea and
 * StopBgm act on that same music, and OnDestroy stops and releases it. Each public Play method
 * fires a one-shot event through the shared PlaySFX helper. SetBgmArea only has an effect after
 * Start has created the instance.
 */
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

public class AudioManagerFmod : MonoBehaviour
{
    // Singleton instance
    public static AudioManagerFmod Instance { get; private set; }

    // SFX FMOD Event references
    [SerializeField] private EventReference startSound;

    [SerializeField] private EventReference burstSound;
    [SerializeField] private EventReference enlargeSound;
    [SerializeField] private EventReference shrinkSound;
    [SerializeField] private EventReference shelterSound;
    [SerializeField] private EventReference tieSound;

    [SerializeField] private EventReference blueWinSound;
    [SerializeField] private EventReference pufferInflateSound;
    [SerializeField] private EventReference redWinSound;


    // BGM FMOD Event reference
    [SerializeField] private EventReference bgmEvent;

    // BGM FMOD instance
    private EventInstance bgmEventInstance;

    // Awake is called when the script instance is being loaded
    private void Awake()
    {
        // Ensure there is only one instance of the AudioManager
        if (Instance == null)
        {
            // Other scripts reach this object through the static Instance; for example,
            // TitleScene_GameManager calls SetBgmArea and PlayStartGame through it.
            Instance = this;
            DontDestroyOnLoad(gameObject); // Don't destroy this object when changing scenes
        }
        else
        {
            Destroy(gameObject); // Destroy duplicate AudioManager instances
        }
    }

    private void Start()
    {
        bgmEventInstance = RuntimeManager.CreateInstance(bgmEvent);
        bgmEventInstance.start();
    }

    private void OnDestroy()
    {
        // ALLOWFADEOUT lets the event play out its fade before stopping, and release then frees
        // the instance.
        bgmEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        bgmEventInstance.release();
    }

    // SFX Sound effects
    private void PlaySFX(EventReference sfx)
    {
        // Vector3.zero places every one-shot at the world origin, not at the position of the
        // object that asked for it.
        RuntimeManager.PlayOneShot(sfx, Vector3.zero);
    }

    public void PlayStartGame()
    {
        PlaySFX(startSound);
    }

    public void PlayBurstSound()
    {
        PlaySFX(burstSound);
    }

    public void PlayEnlargeSound()
    {
        PlaySFX(enlargeSound);
    }
    public void PlayShrinkSound()
    {
        PlaySFX(shrinkSound);
    }
    public void PlayBlueWinSound()
    {
        PlaySFX(blueWinSound);
    }

    public void PlayRedWinSound()
    {
        PlaySFX(redWinSound);
    }

    public void PlayPufferInflateSound()
    {
        PlaySFX(pufferInflateSound);
    }

    public void PlayShelterSound()
    {
        PlaySFX(shelterSound);
    }

    public void PlayTieSound()
    {
        PlaySFX(tieSound);
    }

    // BGM 
    public void SetBgmArea(BgmArea area)
    {
        Debug.Log($"Set BGM Area {area}");
        // The parameter receives the enum's integer value, so renumbering or reordering BgmArea
        // changes the number FMOD gets.
        bgmEventInstance.setParameterByName("MODE", (int)area);
    }

    public void StopBgm()
    {

        // IMMEDIATE cuts the music with no fade. The instance is not released here; OnDestroy
        // still stops and releases it later.
        bgmEventInstance.stop(STOP_MODE.IMMEDIATE);
    }
}
