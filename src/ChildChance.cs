using UnityEngine;

/// <summary>
/// One chance icon (on the ChildPrefab with its Image); QuestionsManager paints it white while
/// ChildIndex is below the chances left.
/// </summary>
public class ChildChance : MonoBehaviour
{
    public int ChildIndex;

    public void SetChild(int index)
    {
        ChildIndex = index;
    }
}
