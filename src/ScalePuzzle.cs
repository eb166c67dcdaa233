/*
 * A puzzle in which each piece starts at a random uniform scale and the player steps the selected
 * piece's scale up or down until it is close enough to its original size. Each step is followed by
 * a check of the current piece; a newly solved piece triggers the base class's check over all the
 * pieces.
 */
using UnityEngine;

public class ScalePuzzle : Puzzle
{
    [SerializeField, Range(0.25f, 1f)] private float scaleRangeMin = 0.25f;
    [SerializeField, Range(0.25f, 1f)] private float scaleRangeMax = 1f;
    [SerializeField] private float scaleInterval = 0.05f;
    [SerializeField] private float scaleThreshold = 0.075f;

    protected override void SetPuzzle()
    {
        float initialScale;
        foreach (PuzzlePiece piece in pieces)
        {
            // Each piece gets its own random start between the range limits, inclusive of both.
            initialScale = Random.Range(scaleRangeMin, scaleRangeMax);
            piece.transform.localScale = new Vector3(initialScale, initialScale, initialScale);
        }
    }

    protected override void TryToSolve()
    {
        // A solved piece ignores further scale input.
        if (GetCurrentPiece().IsSolved()) return;

        if (Input.GetButtonDown("Scale"))
        {
            // One press changes the scale by one interval, e.g. ±0.05.
            ScaleCurrentPiece(Input.GetAxisRaw("Scale") * scaleInterval);
            if (IsCurrentPieceSolved())
            {
                print("The current piece was solved!");
                CheckIfPuzzleSolved();
            }
        }
    }

    private void ScaleCurrentPiece(float scaleValue)
    {
        GetCurrentPiece().AddToScale(scaleValue, scaleRangeMin, scaleRangeMax);
    }

    protected override bool IsCurrentPieceSolved()
    {
        // Zero rotation and position thresholds; only the scale threshold is checked.
        return GetCurrentPiece().IsSolved(0, 0, scaleThreshold);
    }
}
