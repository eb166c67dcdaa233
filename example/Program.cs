// Plays Unity's part: builds the scene, runs a frame, then one per line read with its keys pressed,
// and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;

Scene scene = new Scene();
// Starting with an empty line makes the first pass press nothing, so the scene's first frame runs
// and prints before any input is read.
string line = "";
// Console.ReadLine gives null at the end of input, which ends the loop after the frame for the
// last line.
while (line != null)
{
    foreach (char key in line)
    {
        if (key == 'e' && scene.Puzzle.gameObject.activeSelf) Console.WriteLine("Interact: " + scene.Puzzle.Interact());
        if (key == 'a' || key == 'd') Host.PressButton("NextPiece", key == 'a' ? -1 : 1);
        if (key == 's' || key == 'w') Host.PressButton("Scale", key == 's' ? -1 : 1);
        // Digits map onto consecutive key codes: '3' gives Alpha1 + 2, which is Alpha3.
        if (key >= '1' && key <= '4') Host.PressKey(KeyCode.Alpha1 + (key - '1'));
    }
    Host.Frame();
    string Shows(bool visible) => visible ? "shown" : "hidden";
    Console.WriteLine("pieces " + string.Join(" ", scene.Pieces.Select(p => string.Format(
        p.GetComponent<SpriteRenderer>().color == Scene.ActiveColor ? "[{0:0.00}]" : "{0:0.00}", p.localScale.x))) +
        $" | base {Shows(scene.PuzzleBase.gameObject.activeInHierarchy)} | controls {Shows(scene.Controls.activeInHierarchy)}" +
        $" | prompt {Shows(scene.InteractPrompt.activeSelf)} | camera on {(scene.Camera.position == scene.Player.position ? "player" : "puzzle")}" +
        $" | word {string.Concat(scene.Places.Select(p => p.sprite?.name ?? "_"))}");
    line = Console.ReadLine();
}
