/*
 * Builds the Recess horse puzzle without its scene art and checks that the correct click sequence
 * yields the duck card. Horses creates three horse objects tagged Bird that share one card prefab.
 * Their array index is the colour index that the click sequences here and in RulesTests use.
 */
using UnityEngine;
using Xunit;

public class HorseTests
{
    /// <summary>Enters the Recess anew and sets the three horses there.</summary>
    internal static HorseController[] Horses()
    {
        World.Location("Recess");
        var card = EngineLoop.MakePrefab(new GameObject("Card", typeof(SpriteRenderer), typeof(BoxCollider2D)));
        var horses = new HorseController[3];
        string[] names = { "yellow_horse", "green_horse", "red_horse" };
        for (int i = 0; i < 3; i++)
        {
            horses[i] = new GameObject(names[i], typeof(Animator), typeof(AudioSource), typeof(BoxCollider2D), typeof(HorseController)).GetComponent<HorseController>();
            horses[i].tag = "Bird";
            horses[i].cardPrefab = card;
        }
        EngineLoop.RunFrames(2);
        return horses;
    }

    [Fact]
    public void TheFullSequenceGivesTheDuckCardWhichPickedUpGivesCyclop()
    {
        var horses = Horses();
        // Clicks by colour index: yellow, green, green, red, red, green, red, yellow. The frame
        // after lets the card appear; picking it up removes it and adds Cyclop.
        foreach (int colour in new[] { 0, 1, 1, 2, 2, 1, 2, 0 })
            horses[colour].ClickOnHorse();
        EngineLoop.RunFrames(1);

        Assert.NotNull(GameObject.Find("MonstermonCardDucks"));
        Object.FindObjectOfType<CharactersController>().CallFunction("PickUpDuckCard");
        Assert.Null(GameObject.Find("MonstermonCardDucks"));
        Assert.Equal(1, World.Game.inventory.objects["Cyclop"]);
    }
}
