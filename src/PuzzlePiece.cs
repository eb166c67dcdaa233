/*
 * A puzzle piece that shows selection by tinting its sprite and keeps the solved state for the
 * scale puzzle. Its target scale is the one it has when Awake runs, before the owning puzzle's
 * Start randomizes it. The three-argument IsSolved checks the piece and snaps it to the target
 * when close enough, and caches the result for the parameterless overload.
 */
using UnityEngine;

public class PuzzlePiece : MonoBehaviour
{
    [SerializeField] private Sprite activeSprite;
    [SerializeField] private Sprite inactiveSprite;

    [Space]
    [Header("TO TEST!")]
    [SerializeField] private Color activeColor;
    [SerializeField] private Color inactiveColor;

    private bool solved;
    /// <summary>
    /// Replaced in Awake; only the x scale is read, since scaling is kept uniform.
    /// </summary>
    private float originalScale = 0.5f;
    private SpriteRenderer mySpriteRenderer;

    private void Awake()
    {
        mySpriteRenderer = GetComponent<SpriteRenderer>();
        originalScale = transform.localScale.x;
    }

    public void Select()
    {
        mySpriteRenderer.color = activeColor;
    }

    public void Deselect()
    {
        mySpriteRenderer.color = inactiveColor;
    }

    #region Puzzles

    #region ScalePuzzle

    public void AddToScale(float scaleValue, float scaleMin, float scaleMax)
    {
        float scale = transform.localScale.x + scaleValue;
        // A step that lands on or past a bound is dropped, e.g. 0.3 - 0.05 = 0.25 with a minimum
        // of 0.25 is rejected.
        if (scale <= scaleMin || scale >= scaleMax) return;

        SetScale(scale);
    }

    public bool IsSolved()
    {
        // Cached from the last three-argument call and false before any such call.
        return solved;
    }

    public bool IsSolved(float positionThreshold, float rotationThreshold, float scaleThreshold)
    {
        bool scalePuzzleSolved = true;
        bool rotationPuzzleSolved = true;
        bool positionPuzzleSolved = true;

        // Scale puzzle
        if (scaleThreshold >= 0)
        {
            if (Mathf.Abs(transform.localScale.x - originalScale) > scaleThreshold) scalePuzzleSolved = false;
            else SetScale(originalScale);
        }

        solved = scalePuzzleSolved && rotationPuzzleSolved && positionPuzzleSolved;

        return solved;
    }

    private void SetScale(float scaleValue)
    {
        // Sets all three axes to the same value so the piece scales evenly.
        Vector3 scale = transform.localScale;
        scale.x = scaleValue;
        scale.y = scaleValue;
        scale.z = scaleValue;
        transform.localScale = scale;
    }

    #endregion
    
    #endregion
}
