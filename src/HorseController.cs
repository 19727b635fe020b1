/*
 * Runs a colour-sequence puzzle across several horse objects. Each click spins the horse, appends
 * that horse's code to one static sequence and compares it position by position with the target.
 * More than two mismatches at any point kills the player through CharactersController. A sequence
 * of full target length with at most two mismatches spawns a card. Start empties the sequence, so
 * the horses of a freshly loaded scene begin from nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class HorseController : MonoBehaviour
{
    /// <summary>
    /// Shared by every horse, so clicks on different horses build one sequence; emptied when the
    /// horses start with their scene, so a restarted location gives a fresh attempt.
    /// </summary>
    public static List<int> currentCombination = new List<int>();
    public GameObject cardPrefab;
    private Animator animator;

    public int[] targetCombination = new int[] { 0, 1, 1, 2, 2, 1, 2, 0 };

    private void Start()
    {
        animator = GetComponent<Animator>();
        currentCombination.Clear();
    }

    public void ClickOnHorse()
    {
        animator.Play("Rotate Horse");
        // Codes come from the GameObject name: "red_horse" gives 2, "yellow_horse" gives 0, and
        // any other name gives 1. The default target therefore reads yellow, other, other, red,
        // red, other, red, yellow.
        currentCombination.Add(name == "red_horse" ? 2 : (name == "yellow_horse" ? 0 : 1));
        GetComponent<AudioSource>().Play();
        int mismatchCount = 0;
        // Completion means an exact length match. Clicks after that push the count past the target
        // length, so the puzzle no longer counts as complete and the loop ignores the extra
        // entries.
        bool isComplete = currentCombination.Count == targetCombination.Length;
        for (int i = 0; i < currentCombination.Count && i < targetCombination.Length; i++)
        {
            if (currentCombination[i] != targetCombination[i])
            {
                mismatchCount++;
            }
        }
        // Mismatches are counted over every position so far, so a third wrong pick ends the
        // attempt before the sequence is full. For example, with target 0,1,1 and picks 2,0,0 the
        // count is 3.
        if (mismatchCount > 2)
        {
            FindObjectOfType<CharactersController>().BoomDie();
            FindObjectOfType<CharactersController>().Die("BirdDie");
        }
        else if (isComplete)
        {
            GameObject card = Instantiate(cardPrefab);
            card.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Cards/Cyclop");
            card.name = "MonstermonCardDucks";
            // Scaling the transform by 5 and dividing the local collider size by 5 leaves the
            // collider's world size unchanged, so only the sprite grows.
            card.transform.localScale *= 5;
            card.GetComponent<BoxCollider2D>().size /= 5;
        }
    }
}
