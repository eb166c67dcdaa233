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
    private readonly Scene scene = new Scene();
    private readonly StringWriter output = new StringWriter();

    public PuzzleTests()
    {
        Console.SetOut(output);
        Host.Frame();
    }

    private float[] Scales => scene.Pieces.Select(p => p.localScale.x).ToArray();
    private string Selected => string.Concat(Enumerable.Range(0, 3).Where(i => Renderer(i).color == Scene.ActiveColor));
    private SpriteRenderer Renderer(int piece) => scene.Pieces[piece].GetComponent<SpriteRenderer>();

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
}
