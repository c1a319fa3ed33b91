using UnityEngine;

// Counts a round down from its length in seconds to 0, and stays at 0
public class CountdownTimer : MonoBehaviour
{
    [SerializeField] private float roundSeconds = 60f;

    private float timeLeft;

    // Whole seconds left, shown by GameUIManger
    public int CurTimeValue
    {
        get { return Mathf.CeilToInt(timeLeft); }
    }

    // Set in Awake, so the timer is full before any Update reads it
    private void Awake()
    {
        timeLeft = roundSeconds;
    }

    private void Update()
    {
        timeLeft = Mathf.Max(0f, timeLeft - Time.deltaTime);
    }
}
