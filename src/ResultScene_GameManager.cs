using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using TMPro;

public class ResultScene_GameManager : MonoBehaviour
{
    // singleton actions
    private static ResultScene_GameManager _instance;

    // references
    public GameObject playerZeroWinImage;
    public GameObject playerOneWinImage;
    public GameObject restartText;
    public GameObject surviveText;
    public GameObject playerZeroWinText;
    public GameObject playerOneWinText;

    [SerializeField] private GameObject transitionObject; // Reference to the transition object
    private Animator transitionAnimator;

    public AudioSource bgmAudio; // Reference to the background music AudioSource
    public AudioSource transitionAudio; // Reference to the transition sound AudioSource

    private TitleSceneInputControl inputActions; // Reference to the Input Actions asset


    // Score text
    public TextMeshProUGUI pinkScoreText;
    public TextMeshProUGUI blueScoreText;

    // Public property to access the singleton instance
    public static ResultScene_GameManager Instance
    {
        get { return _instance; }
    }

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        // Initialize the Input Actions instance
        inputActions = new TitleSceneInputControl();
        inputActions.Enable(); // Enable the input action map

        // The handler is attached before the duplicate check, so a duplicate still subscribes to
        // its own action map before being destroyed.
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
        // Scene index 2 is the result scene; in any other scene the UI is left as authored.
        if (GameManager.Instance.GetScene() == 2)
        {

            Debug.Log("=====Result Scene=====");
            transitionObject.SetActive(true);
            restartText.SetActive(true);
            surviveText.SetActive(true);
            playerZeroWinText.SetActive(false);
            playerOneWinText.SetActive(false);

            // Runs before the Animator lookup, so the winner and scores are shown even if the
            // transition Animator is missing.
            LoadWinnerImage();
            blueScoreText.text = GameManager.Instance.GetBlueScore().ToString();
            pinkScoreText.text = GameManager.Instance.GetPinkScore().ToString();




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
    /// A final winner other than 0 or 1 shows neither image nor text and plays no sound, leaving
    /// only the restart and survive texts.
    /// </summary>
    private void LoadWinnerImage()
    {
        int winnerId = GameManager.Instance.GetFinalWinner();

        if (winnerId == 0)
        {
            playerZeroWinImage.SetActive(true);
            playerOneWinImage.SetActive(false);
            playerZeroWinText.SetActive(true);
            AudioManagerFmod.Instance.PlayRedWinSound();
            Debug.Log("Player 0 Wins!");

        }
        else if (winnerId == 1)
        {
            playerZeroWinImage.SetActive(false);
            playerOneWinImage.SetActive(true);
            playerOneWinText.SetActive(true);
            AudioManagerFmod.Instance.PlayBlueWinSound();
            Debug.Log("Player 1 Wins!");

        }
        else { return; }
    }



    /// <summary>
    /// If Start never found the Animator, or the scene check failed, transitionAnimator is still
    /// null when this runs.
    /// </summary>
    private void StartTransition(InputAction.CallbackContext context)
    {
        transitionAnimator.SetBool("spacePressed", true);
    }
    /// <summary>
    /// Disabling here stops the action map from firing on a destroyed object after the scene
    /// unloads.
    /// </summary>
    void OnDestroy()
    {
        // Disable the input action map when the object is destroye
        inputActions.Disable();
        // Dispose releases the actions and their handler, which would otherwise outlive the scene
        inputActions.Dispose();
    }
}
