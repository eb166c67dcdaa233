using UnityEngine;

/// <summary>
/// The letter hidden behind a puzzle; the children of its pieces holder are the puzzle's pieces.
/// </summary>
public class Letter : MonoBehaviour
{
    [SerializeField] private Transform piecesHolder;

    public Transform GetPiecesHolder()
    {
        return piecesHolder;
    }
}
