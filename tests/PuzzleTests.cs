/*
 * Checks the puzzle's behaviour through the example scene: each test gets a new Scene, sends
 * console output to a writer and runs one frame, so Awake and Start have run. Input goes through
 * Host presses followed by a frame, since a press lasts only that frame. Results are read back
 * from piece scales, which renderers show ActiveColor, which objects are active, the camera's
 * position, the word's sprites and the printed lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the example's scene and runs its first frame; the stand-in's scene is shared
/// state, so the tests of this one class run one at a time.
/// </summary>
public class PuzzleTests
{
    /// <summary>
    /// Field initializers run before the constructor body, so the scene exists before output is
    /// redirected and the first frame runs.
    /// </summary>
    private readonly Scene scene = new Scene();
    private readonly StringWriter output = new StringWriter();

    public PuzzleTests()
    {
        Console.SetOut(output);
        Host.Frame();
    }

    private float[] Scales => scene.Pieces.Select(p => p.localScale.x).ToArray();
    /// <summary>
    /// Indices of pieces coloured ActiveColor, joined: "0" when only the first is.
    /// </summary>
    private string Selected => string.Concat(Enumerable.Range(0, 3).Where(i => Renderer(i).color == Scene.ActiveColor));
    private (bool, bool, bool, Vector3) View => (scene.PuzzleBase.gameObject.activeSelf,
        scene.Controls.activeInHierarchy, scene.InteractPrompt.activeSelf, scene.Camera.position);
    private string[] Word => scene.Places.Select(p => p.sprite?.name).ToArray();
    private SpriteRenderer Renderer(int piece) => scene.Pieces[piece].GetComponent<SpriteRenderer>();

    private void Press(string button, float axis)
    {
        Host.PressButton(button, axis);
        Host.Frame();
    }

    private void Solve(int piece)
    {
        // Steps the selected piece toward the target of the given piece, so that piece must be
        // selected first: at 0.45 with target 0.6 it presses Scale +1. It stops on an exact match
        // or after 30 frames.
        for (int i = 0; i < 30 && Scales[piece] != Scene.PieceScales[piece]; i++)
        {
            Press("Scale", Math.Sign(Scene.PieceScales[piece] - Scales[piece]));
        }
    }

    [Fact]
    public void SceneStartScramblesPiecesAndSelectsTheFirst()
    {
        for (int i = 0; i < 3; i++)
        {
            Assert.InRange(Scales[i], 0.25f, 1f);
            Assert.NotEqual(Scene.PieceScales[i], Scales[i]);
            Assert.Equal(i, Renderer(i).sortingOrder);
        }
        Assert.Equal("0", Selected);
        Assert.False(scene.PuzzleBase.gameObject.activeSelf);
    }

    [Fact]
    public void InteractOpensThenClosesAndOnlyAnOpenPuzzleTakesInput()
    {
        // Scales builds a new array on each read, so this is a snapshot.
        float[] scrambled = Scales;
        Press("Scale", 1);
        Press("NextPiece", 1);
        Assert.Equal(scrambled, Scales);
        Assert.Equal("0", Selected);

        Assert.True(scene.Puzzle.Interact());
        Assert.Equal((true, true, false, scene.Pieces[0].parent.position), View);
        Assert.False(scene.Puzzle.Interact());
        Assert.Equal((false, false, true, scene.Player.position), View);
    }

    [Fact]
    public void NextPieceWrapsBothWays()
    {
        scene.Puzzle.Interact();
        Press("NextPiece", -1);
        Assert.Equal("2", Selected);
        Assert.Contains("Sound: Typing", output.ToString());
        Press("NextPiece", 1);
        Press("NextPiece", 1);
        Assert.Equal("1", Selected);
    }

    [Fact]
    public void ScaleStepsStopBeforeTheLimitsAndSnapWhenSolved()
    {
        scene.Puzzle.Interact();
        // Picks the piece farthest from its target and selects it by pressing NextPiece that many
        // times from piece 0.
        int p = Enumerable.Range(0, 3).MaxBy(i => Math.Abs(Scales[i] - Scene.PieceScales[i]));
        for (int i = 0; i < p; i++) Press("NextPiece", 1);
        float away = Math.Sign(Scales[p] - Scene.PieceScales[p]);
        for (int i = 0; i < 20; i++) Press("Scale", away);
        // After 20 steps away the scale must lie within 0.051 of the limit in that direction, 1 or
        // 0.25, without reaching it.
        Assert.InRange(Math.Abs((away > 0 ? 1f : 0.25f) - Scales[p]), 1e-6f, 0.051f);

        Solve(p);
        Assert.Equal(Scene.PieceScales[p], Scales[p]);
        Assert.Contains("The current piece was solved!", output.ToString());
        Press("Scale", 1);
        Assert.Equal(Scene.PieceScales[p], Scales[p]);
    }

    [Fact]
    public void SolvingEveryPieceShowsTheLetterAndEndsThePuzzle()
    {
        scene.Puzzle.Interact();
        for (int i = 0; i < 3; i++)
        {
            Solve(i);
            Press("NextPiece", 1);
        }
        Assert.Equal(new[] { null, "O", null, null }, Word);
        // The third NextPiece press comes after the puzzle has ended, so the selection stays on
        // the last piece.
        Assert.Equal("2", Selected);
        Assert.False(scene.Controls.activeInHierarchy);
        Assert.Equal(scene.Player.position, scene.Camera.position);
        Assert.EndsWith("Sound: Success" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void NumberKeysShowTheirLettersUntilTheWordIsComplete()
    {
        Assert.Equal(new string[4], Word);
        Host.PressKey(KeyCode.Alpha3);
        Host.Frame();
        Assert.Equal(new[] { null, null, "R", null }, Word);
        Assert.EndsWith("Word Complete :: False" + Environment.NewLine, output.ToString());
        Host.PressKey(KeyCode.Alpha1);
        Host.PressKey(KeyCode.Alpha2);
        Host.PressKey(KeyCode.Alpha4);
        Host.Frame();
        Assert.Equal(new[] { "W", "O", "R", "D" }, Word);
        Assert.EndsWith("Word Complete :: True" + Environment.NewLine, output.ToString());
    }
}
