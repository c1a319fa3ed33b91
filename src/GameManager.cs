using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    // Singleton instance
    public static GameManager Instance { get; private set; }

    // Each round's winner arrives on this channel, as it reaches GameUIManger
    [SerializeField] private IntEventChannel broadcastWinnerChannel;

    // Round index 0 to 2; one winner a round: 0 player zero (pink), 1 player one (blue), anything
    // else a round not won
    private int round;
    private int[] winnerList;

    // Awake is called when the script instance is being loaded
    private void Awake()
    {
        // Ensure there is only one instance of the GameManager
        if (Instance == null)
        {
            Instance = this;
            Initialize();
            // The round and winners must survive the loads from title to rounds to results.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject); // Destroy duplicate GameManager instances
        }
    }

    private void OnEnable()
    {
        broadcastWinnerChannel.onEvent += RecordWinner;
    }

    private void OnDisable()
    {
        broadcastWinnerChannel.onEvent -= RecordWinner;
    }

    // Back to round 0 with no round won, which is also how the game starts
    public void Initialize()
    {
        round = 0;
        winnerList = new int[] { -1, -1, -1 };
    }

    private void RecordWinner(int winnerId)
    {
        winnerList[round] = winnerId;
        round++;
    }

    public int GetRound()
    {
        return round;
    }

    public int[] GetWinnerList()
    {
        return winnerList;
    }

    // The active scene's build index: 0 title, 1 round, 2 result
    public int GetScene()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public int GetPinkScore()
    {
        return CountWins(0);
    }

    public int GetBlueScore()
    {
        return CountWins(1);
    }

    // 0 when player zero won more rounds, 1 when player one did, -1 when even
    public int GetFinalWinner()
    {
        if (GetPinkScore() > GetBlueScore()) return 0;
        else if (GetBlueScore() > GetPinkScore()) return 1;
        else return -1;
    }

    private int CountWins(int playerId)
    {
        int wins = 0;
        foreach (int winner in winnerList)
        {
            if (winner == playerId)
            {
                wins++;
            }
        }
        return wins;
    }
}
