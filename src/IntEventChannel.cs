using UnityEngine;

// An asset that passes an int, such as a round's winner, from the one who broadcasts it to every
// listener
public class IntEventChannel : ScriptableObject
{
    public event System.Action<int> onEvent;

    public void Broadcast(int value)
    {
        if (onEvent != null)
        {
            onEvent(value);
        }
    }
}
