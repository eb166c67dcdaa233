using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    [SerializeField] private Word word;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the completed puzzle's letter in the word.
    /// </summary>
    public void PuzzleCompleted(int letterIndexInWord)
    {
        word.UpdateLetter(letterIndexInWord);
    }
}
