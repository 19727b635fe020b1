/*
 * Runs a chain of story actions through CharactersController.CallFunction in the Hallway, with a
 * mop, doors, Ellie and the Principal placed in the scene. It checks each action's effect on
 * items, money, missions, hints, tags, NPCs and the active scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryActionTests
{
    [Fact]
    public void ActionsChangeItemsMoneyMissionsHintsObjectsNpcsAndTheSceneAndRedrawTheInventory()
    {
        World.Location("Hallway");
        var player = Object.FindObjectOfType<CharactersController>();
        var game = World.Game;
        Scenes.Interactive("Mop", new Vector3(-5, 0, 0));
        Scenes.Interactive("Door", new Vector3(5, 0, 0));
        Scenes.Interactive("PrincipalDoor", new Vector3(10, 0, 0));
        var ellie = Scenes.Character("Ellie", typeof(EllieManager));
        ellie.transform.position = new Vector3(6, 1, 0);
        var principal = Scenes.Character("Principal", typeof(PrincipalManager));
        EngineLoop.RunFrames(2);

        // Act runs one action and one frame, then requires the inventory panel to hold one child
        // per unit of every object count, so each action must leave the panel redrawn.
        void Act(string action)
        {
            player.CallFunction(action);
            EngineLoop.RunFrames(1);
            Assert.Equal(game.inventory.objects.Values.Sum(), GameManager.instance.invertoryPanel.childCount);
        }

        Act("GetStar");
        Act("PickUpMop");
        Assert.Equal(1, game.inventory.objects["GoldStar"]);
        Assert.Equal(1, game.inventory.objects["Mop"]);
        Assert.Null(GameObject.Find("Mop"));
        Act("SellGoldStar");
        Assert.Equal(0, game.inventory.objects["GoldStar"]);
        Assert.Equal(1f, game.valutes.money);
        Act("TakeAllMoney");
        Assert.Equal(0f, game.valutes.money);
        var kostyas = new GameObject("Kostyas");
        kostyas.SetActive(false);
        // Kostyas is created inactive, and the action is expected to activate it.
        Act("DropKostyasInHole");
        Assert.True(kostyas.activeSelf);

        Act("ActivateFindMission");
        Assert.Contains("SashaFindOutWhenAlone", game.missions.Keys);
        Act("UnlockShroomHint");
        Assert.Equal(1, PlayerPrefs.GetInt("hintMonstermon5locked"));
        Act("KnockOnDoor");
        Assert.True(game.missions["TeacherGetEllieInTrouble"]);
        // Knocking marks TeacherGetEllieInTrouble as true and moves the Principal to (14, 2, 0);
        // giving the glasses then turns Door into a door.
        Assert.Equal(new Vector3(14, 2, 0), principal.transform.position);
        Act("GiveGlasses");
        Assert.Equal("Door", GameObject.Find("Door").tag);

        Act("TurnOnSurprised");
        Assert.True(ellie.GetComponent<Animator>().GetBool("surprised"));
        Act("BringInEllie");
        Assert.NotNull(GameObject.Find("Ellie"));
        // Within 2.5 s of BringInEllie, both Ellie and the Principal are no longer found by name.
        EngineLoop.RunSeconds(2.5f);
        Assert.Null(GameObject.Find("Ellie"));
        Assert.Null(GameObject.Find("Principal"));

        Act("KnockPlayerOver");
        Assert.True(GameManager.instance.CurrentStateIs(GameState.GAME_OVER));
        // GoToOfficeKnife is called after game over and must still load the Office with Knife as
        // the extra string.
        player.CallFunction("GoToOfficeKnife");
        EngineLoop.RunFrames(2);
        Assert.Equal("OfficeScene", SceneManager.GetActiveScene().name);
        Assert.Equal("Knife", game.dopString);
    }
}
