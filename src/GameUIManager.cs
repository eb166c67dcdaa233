using UnityEngine;

public class GameUIManager : MonoBehaviour
{
    public static GameUIManager Instance { get; private set; }

    [SerializeField] private GameObject interactPrompt;
    [SerializeField] private GameObject puzzleControls;

    private void Awake()
    {
        Instance = this;
    }

    public void ToggleInteract(bool visible)
    {
        interactPrompt.SetActive(visible);
    }

    /// <summary>
    /// The controls are kept under the puzzle's base, so they go when the base is hidden or the
    /// puzzle deactivated.
    /// </summary>
    public void TogglePuzzle(Transform puzzleBase, bool visible)
    {
        puzzleControls.transform.parent = puzzleBase;
        puzzleControls.SetActive(visible);
    }
}
