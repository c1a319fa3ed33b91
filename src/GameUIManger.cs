using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Singleton class that manages game UI elements
public class GameUIManger : MonoBehaviour
{
    // Private static instance of the class
    private static GameUIManger instance;

    [Header("UI Elements")]
    // UI elements to be controlled by the GameUIManager
    public GameObject roundDarkCover;
    public TextMeshProUGUI roundText;
    public TextMeshProUGUI numberText;
    public TextMeshProUGUI timerText;
    public Image scoreKeeper1;
    public Image scoreKeeper2;
    public Image scoreKeeper3;
    public GameObject PlayerZeroRoundWinImage;
    public GameObject PlayerOneRoundWinImage;

    [SerializeField] private CountdownTimer countdownTimer;

    // Expose scorekeeper materials
    public Material scoreKeeperWhite;
    public Material scoreKeeperPink;
    public Material scoreKeeperBlue;

    [SerializeField] private IntEventChannel broadcastWinnerChannel;

    [SerializeField] private float textHideTime = 2f;

    [Header("Instructions")]
    public GameObject round1Instructions;
    public GameObject round2Instructions;
    public GameObject round3Instructions;
    [SerializeField] private float instructionHideTime = 10f;

    [Header("Backgrounds")]
    public GameObject round1Background;
    public GameObject round2Background;
    public GameObject round3Background;

    private int currentRound;
    private int[] scorekeeper;

    // Public static property to access the instance of the class
    public static GameUIManger Instance
    {
        get { return instance; }
    }

    private void OnEnable()
    {
        broadcastWinnerChannel.onEvent += ShowRoundResult;
    }

    private void OnDisable()
    {
        broadcastWinnerChannel.onEvent -= ShowRoundResult;
    }



    // Awake method is called when the GameObject is activated
    void Awake()
    {
        // Check if an instance already exists and it's not this instance
        if (instance != null && instance != this)
        {
            // Destroy this instance
            Destroy(gameObject);
            return;
        }

        // Set the instance to this instance
        instance = this;
    }

    // Start method is called before the first frame update()
    void Start()
    {
        InitializeUI();
    }

    void Update()
    {
        // Rewritten every frame from the timer's current value, so the text lags the timer by at
        // most one frame.
        timerText.text = countdownTimer.CurTimeValue.ToString(); // Update timer text
    }


    private void InitializeUI()
    {
        // Load Round and win data
        currentRound = GameManager.Instance.GetRound();
        // The winner list holds one entry per round: 0 for player zero, 1 for player one, and any
        // other value leaves that slot white.
        scorekeeper = GameManager.Instance.GetWinnerList();

        // Set round number
        roundText.gameObject.SetActive(true);
        numberText.gameObject.SetActive(true);
        // Rounds are zero-based internally, so round index 0 is shown to players as "1".
        numberText.text = (currentRound + 1).ToString();

        // Set UIs
        timerText.gameObject.SetActive(true);
        roundDarkCover.SetActive(true);
        PlayerZeroRoundWinImage.SetActive(false);
        PlayerOneRoundWinImage.SetActive(false);

        UpdateScoreKeeper(scorekeeper);


        // Set background and instructions for the current round
        round1Background.SetActive(currentRound == 0);
        round2Background.SetActive(currentRound == 1);
        round3Background.SetActive(currentRound == 2);

        round1Instructions.SetActive(currentRound == 0);
        round2Instructions.SetActive(currentRound == 1);
        round3Instructions.SetActive(currentRound == 2);

        // Hide UI/Instruction elements after delay
        StartCoroutine(HideAfterDelay(roundText.gameObject, textHideTime));
        StartCoroutine(HideAfterDelay(numberText.gameObject, textHideTime));
        StartCoroutine(HideAfterDelay(roundDarkCover, textHideTime));

        // GetCurrentInstructions returns null outside rounds 0 to 2, which HideAfterDelay
        // tolerates by skipping the hide.
        StartCoroutine(HideAfterDelay(GetCurrentInstructions(), instructionHideTime));
    }


    /// <summary>
    /// Driven by the winner event channel. With the default textHideTime of 2, the win image
    /// appears after 2 s and hides 2 s later.
    /// </summary>
    private void ShowRoundResult(int winnerId)
    {
        if (winnerId == 0)
        {
            StartCoroutine(ShowAfterDelay(PlayerZeroRoundWinImage, textHideTime));
            // The losing side's image is hidden at once, while the winner's image waits for the
            // delay.
            PlayerOneRoundWinImage.SetActive(false);

        }
        else if (winnerId == 1)
        {
            StartCoroutine(ShowAfterDelay(PlayerOneRoundWinImage, textHideTime));
            PlayerZeroRoundWinImage.SetActive(false);

        }
        else
        {
            Debug.Log("not show round result");
        }
    }


    // Get Current Round's Instructions
    private GameObject GetCurrentInstructions()
    {
        if (currentRound == 0) return round1Instructions;
        else if (currentRound == 1) return round2Instructions;
        else if (currentRound == 2) return round3Instructions;
        else return null;
    }

    /// <summary>
    /// Shows the element after the delay, then hides it after the same delay again, so it stays
    /// visible for exactly one delay.
    /// </summary>
    private IEnumerator ShowAfterDelay(GameObject uiElement, float delay)
    {
        // Wait for the specified delay
        yield return new WaitForSeconds(delay);

        // Show the UI element
        uiElement.SetActive(true);

        // Start the HideAfterDelay coroutine to hide the UI element after the delay
        StartCoroutine(HideAfterDelay(uiElement, delay));
    }

    // Coroutine to hide a UI element after a delay
    private IEnumerator HideAfterDelay(GameObject uiElement, float delay)
    {
        // Wait for the specified delay
        yield return new WaitForSeconds(delay);

        // Hide the UI element
        if (uiElement != null) // Check if uiElement is not null
        {
            uiElement.SetActive(false);
        }
    }


    // Udpate scorekeeper image color based on winner data
    public void UpdateScoreKeeper(int[] scorekeeper)
    {
        // Iterate through each index of the scorekeeper array
        for (int i = 0; i < scorekeeper.Length; i++)
        {
            // Get the current scorekeeper value
            int currentScoreKeeper = scorekeeper[i];

            // Slots whose value is neither 0 nor 1 keep the white material, marking a round not
            // yet won.
            Material materialToSet = scoreKeeperWhite; // Default material

            // Determine the correct material based on the scorekeeper value
            if (currentScoreKeeper == 0) // If player 0 won
            {
                materialToSet = scoreKeeperPink; // Set the scorekeeper material to pink
            }
            else if (currentScoreKeeper == 1) // If player 1 won
            {
                materialToSet = scoreKeeperBlue; // Set the scorekeeper material to blue
            }

            // Apply the material to the corresponding scorekeeper
            switch (i)
            {
                case 0:
                    scoreKeeper1.material = materialToSet;
                    break;
                case 1:
                    scoreKeeper2.material = materialToSet;
                    break;
                case 2:
                    scoreKeeper3.material = materialToSet;
                    break;
                // Only three scorekeeper images exist, so array entries past index 2 are logged
                // and otherwise ignored.
                default:
                    // In case there are more elements in the array than expected
                    Debug.LogWarning("Unexpected scorekeeper index: " + i);
                    break;
            }
        }
    }
}
