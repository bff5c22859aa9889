using UnityEngine;

/// <summary>
/// Panel that starts the classic match of the chosen court.
/// </summary>
public class ClassicMatchPanel : MonoBehaviour
{
    // Court chosen, 0..4.
    private int _index;

    public void SetIndex(int index)
    {
        _index = index;
    }
}
