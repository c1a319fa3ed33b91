using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;


public class TitleScene_GameManager : MonoBehaviour
{
    // singleton actions
    private static TitleScene_GameManager _instance;

    [SerializeField] private GameObject transitionObject; // Reference to the transition object

    private Animator transitionAnimator;

    // The spacebar action reference
    [SerializeField] private InputActionReference spacebarActionRef;

    // Background music and transition sound
    public AudioSource bgmAudio; // Reference to the background music AudioSource
    public AudioSource transitionAudio; // Reference to the transition sound AudioSource

    private TitleSceneInputControl inputActions; // Reference to the Input Actions asset

    // Public property to access the singleton instance
    public static TitleScene_GameManager Instance
    {
        get { return _instance; }
    }

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        // Initialize the Input Actions instance
        inputActions = new TitleSceneInputControl();
        // Input is enabled in Awake, before Start assigns transitionAnimator, so a key press can
        // arrive first.
        inputActions.Enable(); // Enable the input action map

        inputActions.TitleScene.StartTransition.performed += StartTransition;


        // If the instance already exists and it's not this instance, destroy this instance
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }

        // Otherwise, set the instance to this instance
        _instance = this;
    }

    void Start()
    {
        // GameManager is reset each time the title scene starts, before its scene index is
        // checked.
        GameManager.Instance.Initialize(); // Initilize the game manager
        // Scene index 0 is the title scene.
        if (GameManager.Instance.GetScene() == 0)
        {

            Debug.Log("=====Title Scene=====");
            transitionObject.SetActive(true);

            // Start playing background music
            bgmAudio.Play();
            Debug.Log("bgm is playing");

            // Get the Animator component from the transition object
            transitionAnimator = transitionObject.GetComponent<Animator>();

            // Check if the Animator component exists
            if (transitionAnimator == null)
            {
                Debug.LogError("Animator not found on transition object.");
                return;
            }
        }
        else
        {
            Debug.Log("Wrong Scene");
        }

    }

    /// <summary>
    /// Switches the shared FMOD music to the first-level mode and plays the start cue before the
    /// transition animation begins.
    /// </summary>
    private void StartTransition(InputAction.CallbackContext context)
    {
        AudioManagerFmod.Instance.SetBgmArea(BgmArea.LEVEL1);
        AudioManagerFmod.Instance.PlayStartGame();
        transitionAnimator.SetBool("spacePressed", true);
    }
    void OnDestroy()
    {
        // Disable the input action map when the object is destroye
        inputActions.Disable();
        // Dispose releases the actions and their handler, which would otherwise outlive the scene
        inputActions.Dispose();
    }
}
