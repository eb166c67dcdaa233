/*
 * Base class for a letter puzzle made of selectable pieces. Start collects the pieces under the
 * Letter child's holder, selects the first one, lets the subclass scramble them with SetPuzzle,
 * and hides the puzzle. Interact opens and closes the puzzle, switching UI and camera. While it is
 * open, Update moves the selection with the NextPiece input and calls the subclass's TryToSolve
 * every frame. When every piece reports solved, the letter index is sent to the GameManager and
 * the whole object is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Puzzle : MonoBehaviour, IInteractible
{
    /// <summary>
    /// Start replaces this with the holder the child Letter returns, so an Inspector value is not
    /// kept.
    /// </summary>
    [SerializeField] private Transform piecesHolder;
    [SerializeField] private Transform puzzleBase;
    [SerializeField] private int letterIndexInWord;
    protected List<PuzzlePiece> pieces;
    private bool canSolve = true;
    private float nextPieceDirection;
    private int currentPiece;
    private bool beingSolved;

    protected abstract void SetPuzzle();
    protected abstract void TryToSolve();
    protected abstract bool IsCurrentPieceSolved();

    private void Start()
    {
        Letter letter = GetComponentInChildren<Letter>();
        piecesHolder = letter.GetPiecesHolder();
        // The second child of the first child; this object is shown, hidden and handed to the UI
        // as the puzzle view.
        puzzleBase = transform.GetChild(0).GetChild(1);

        // Runs first because ResetPieces and SetPuzzle both iterate the pieces list it builds.
        PopulatePieces();
        ResetPieces();
        SetPuzzle();
        TogglePuzzleVisible(false);
    }

    private void Update()
    {
        // Input is ignored unless Interact has opened the puzzle.
        if (!beingSolved) return;

        if (Input.GetButtonDown("NextPiece"))
        {
            // Only the sign matters: negative steps back, zero or positive steps forward.
            nextPieceDirection = Input.GetAxisRaw("NextPiece");
            SelectNextPiece();
        }

        TryToSolve();
    }

    private void PopulatePieces()
    {
        pieces = new List<PuzzlePiece>();
        for (int i = 0; i < piecesHolder.childCount; i++)
        {
            pieces.Add(piecesHolder.GetChild(i).GetComponent<PuzzlePiece>());
        }
    }

    private void SelectNextPiece()
    {
        currentPiece += (nextPieceDirection < 0) ? -1 : 1;

        // Wraps in both directions, e.g. with 3 pieces, going back from 0 gives -1, which becomes
        // 2.
        if (currentPiece < 0) currentPiece = pieces.Count - 1;
        else if (currentPiece >= pieces.Count) currentPiece = 0;

        SelectPiece();
        AudioManager.Instance.PlaySound(AudioManager.SoundType.Typing);
    }

    /// <summary>
    /// Each call flips the open state when canSolve is set, and returns true only if the puzzle is
    /// now open.
    /// </summary>
    public bool Interact()
    {
        if (canSolve)
        {
            GameUIManager.Instance.ToggleInteract(false);
            beingSolved = !beingSolved;
            TogglePuzzleVisible(beingSolved);

            if (beingSolved) GameUIManager.Instance.TogglePuzzle(puzzleBase, true);
            
            if (!beingSolved) GameUIManager.Instance.ToggleInteract(true);

            if (beingSolved) CameraManager.Instance.ChangeToPuzzle(piecesHolder);
            else CameraManager.Instance.ChangeToPlayer();
        }

        return canSolve && beingSolved;
    }

    private void TogglePuzzleVisible(bool visible)
    {
        puzzleBase.gameObject.SetActive(visible);
    }

    public void SelectPiece()
    {
        // Leaves exactly the current piece tinted active and all the others inactive.
        for (int i = 0; i < pieces.Count; i++)
        {
            if (i == currentPiece) pieces[i].Select();
            else pieces[i].Deselect();
        }
    }

    private void ResetPieces()
    {
        currentPiece = 0;
        SelectPiece();
        ConfiguratePiecesSortingLayer();
    }

    private void ConfiguratePiecesSortingLayer()
    {
        // Sorting order follows child order, 0 to n-1, so later children draw in front.
        int counter = 0;
        foreach (PuzzlePiece piece in pieces)
        {
            piece.GetComponent<SpriteRenderer>().sortingOrder = counter++;
        }
    }

    /// <summary>
    /// Reads each piece's cached solved flag, so pieces only count once the subclass has checked
    /// them; it stops at the first unsolved one.
    /// </summary>
    protected virtual void CheckIfPuzzleSolved()
    {
        foreach (PuzzlePiece piece in pieces)
        {
            if (!piece.IsSolved()) return;
        }
        DealWithSuccess();
    }

    private void DealWithSuccess()
    {
        GameManager.Instance.PuzzleCompleted(letterIndexInWord);
        // Disabling the object also stops Update, so no further input reaches this puzzle.
        gameObject.SetActive(false);
        CameraManager.Instance.ChangeToPlayer();
        AudioManager.Instance.PlaySound(AudioManager.SoundType.Success);
    }

    protected PuzzlePiece GetCurrentPiece()
    {
        // Throws if the holder had no pieces.
        return pieces[currentPiece];
    }
}
