/*
 * Builds in code the object tree and private serialized fields that the game's scripts expect,
 * before any frame runs, so their Awake and Start later find everything filled. Every GameObject
 * made here registers itself with Host, after Host.NewScene has dropped any earlier scene's
 * objects. Child hangs new objects under a parent, and Set writes private fields by reflection.
 * The objects that the example program and the tests read are kept in public fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene the editor would load, built in code: the Word "WORD", a ScalePuzzle hiding its "O",
/// the player, the camera, the UI and the managers.
/// </summary>
public class Scene
{
    /// <summary>
    /// One target scale per piece; its length sets how many pieces are built, and the tests assume
    /// three.
    /// </summary>
    public static readonly float[] PieceScales = { 0.4f, 0.6f, 0.8f };
    public static readonly Color ActiveColor = new Color(1, 1, 0), InactiveColor = new Color(1, 1, 1);
    public readonly List<Sprite> Letters = "WORD".Select(c => new Sprite { name = c.ToString() }).ToList();
    public readonly List<SpriteRenderer> Places;
    public readonly List<Transform> Pieces;
    public readonly ScalePuzzle Puzzle;
    public readonly Transform PuzzleBase, Player, Camera;
    public readonly GameObject Controls, InteractPrompt;

    public Scene()
    {
        Host.NewScene();
        Word word = new GameObject("Word").AddComponent<Word>();
        Places = Letters.Select(l => Child(word.transform, "Place").gameObject.AddComponent<SpriteRenderer>()).ToList();
        Places.ForEach(p => p.sprite = new Sprite { name = "?" });
        Set(word, "wordPlaces", Places);
        Set(word, "wordLetters", Letters);

        Puzzle = new GameObject("ScalePuzzle").AddComponent<ScalePuzzle>();
        // Index 1 ties this puzzle to the second letter, the "O".
        Set(Puzzle, "letterIndexInWord", 1);
        Transform board = Child(Puzzle.transform, "Board");
        Transform letter = Child(board, "Letter");
        PuzzleBase = Child(board, "Base");
        Transform holder = Child(letter, "Pieces");
        // The holder sits away from the player's origin, so comparing the camera's position tells
        // whether it was moved to the puzzle or back to the player.
        holder.position = new Vector3(10, 0, 0);
        Set(letter.gameObject.AddComponent<Letter>(), "piecesHolder", holder);
        // Only the number of scales is used here; each piece's scale is set in the loop below.
        Pieces = PieceScales.Select(scale => Child(holder, "Piece")).ToList();
        for (int i = 0; i < Pieces.Count; i++)
        {
            Pieces[i].localScale = new Vector3(PieceScales[i], PieceScales[i], PieceScales[i]);
            Pieces[i].gameObject.AddComponent<SpriteRenderer>();
            PuzzlePiece piece = Pieces[i].gameObject.AddComponent<PuzzlePiece>();
            Set(piece, "activeColor", ActiveColor);
            Set(piece, "inactiveColor", InactiveColor);
        }

        Player = new GameObject("Player").transform;
        Camera = new GameObject("Main Camera").transform;
        InteractPrompt = new GameObject("InteractPrompt");
        Controls = new GameObject("PuzzleControls");
        Controls.SetActive(false);
        GameObject managers = new GameObject("Managers");
        Set(managers.AddComponent<GameManager>(), "word", word);
        // AudioManager looks this source up on the same object in its Awake.
        managers.AddComponent<AudioSource>();
        AudioManager audio = managers.AddComponent<AudioManager>();
        Set(audio, "typingClip", new AudioClip { name = "Typing" });
        Set(audio, "successClip", new AudioClip { name = "Success" });
        GameUIManager ui = managers.AddComponent<GameUIManager>();
        Set(ui, "interactPrompt", InteractPrompt);
        Set(ui, "puzzleControls", Controls);
        CameraManager cameraManager = managers.AddComponent<CameraManager>();
        Set(cameraManager, "cameraTransform", Camera);
        Set(cameraManager, "player", Player);
    }

    private static Transform Child(Transform parent, string name)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent;
        return child;
    }

    /// <summary>
    /// Sets a serialized field, private or inherited, as the scene load does.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        FieldInfo info = null;
        // Walks up through the base types, because GetField on a derived type doesn't return a
        // base type's private fields. Only non-public instance fields are searched. A name found
        // nowhere runs the loop past object and throws.
        for (System.Type type = target.GetType(); info == null; type = type.BaseType)
        {
            info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        }
        info.SetValue(target, value);
    }
}
