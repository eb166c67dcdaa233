/*
 * Shows a word whose letter sprites appear in place slots one at a time and counts the filled
 * slots to tell when the word is complete. Start empties every slot. UpdateLetter fills a slot,
 * and the number keys 1 to 4 call it directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class Word : MonoBehaviour
{
    /// <summary>
    /// Parallel to wordLetters by index; an index passed to UpdateLetter must be valid in both
    /// lists.
    /// </summary>
    [SerializeField] private List<SpriteRenderer> wordPlaces;
    [SerializeField] private List<Sprite> wordLetters;
    private int lettersCounter;

    private void Start()
    {
        ResetLetters();
    }

    private void ResetLetters()
    {
        foreach (SpriteRenderer letter in wordPlaces)
        {
            letter.sprite = null;
        }
        lettersCounter = 0;
    }

    public void UpdateLetter(int index)
    {
        // Only a place still empty counts toward completion.
        if (wordPlaces[index].sprite == null) lettersCounter++;
        // Filling an already filled place only reassigns the same sprite.
        wordPlaces[index].sprite = wordLetters[index];
        CheckIfWordComplete();
    }

    public bool CheckIfWordComplete()
    {
        // Complete when the number of filled places equals the letter count, e.g. four distinct
        // places for four letters.
        bool result = lettersCounter == wordLetters.Count;
        print("Word Complete :: " + result);

        return result;
    }

    private void Update()
    {
        // Keys 1 to 4 fill places 0 to 3, so there must be at least four entries in both lists.
        if (Input.GetKeyDown(KeyCode.Alpha1)) UpdateLetter(0);
        if (Input.GetKeyDown(KeyCode.Alpha2)) UpdateLetter(1);
        if (Input.GetKeyDown(KeyCode.Alpha3)) UpdateLetter(2);
        if (Input.GetKeyDown(KeyCode.Alpha4)) UpdateLetter(3);
    }
}
