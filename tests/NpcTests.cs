/*
 * Spawns NPCs with their manager types and checks behaviour tied to missions and movement.
 * DimaBlood and SashaDied change how Dima looks and whether Sasha is shown. Kostya jumping into
 * the hole is recorded and hides him there, and Ellie leaves the cafeteria after a fruit is spent.
 * KostyaByTheHole reloads the Recess with Kostya and a Hole object at (4, -2) for both halves of
 * the hole test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NpcTests
{
    [Fact]
    public void NpcsReadBloodAndDiedOnArrivalAndWalkUpOrDownBeforeSidewaysThenFinish()
    {
        World.Location("Hallway");
        World.Game.AddMission("DimaBlood");
        World.Game.AddMission("SashaDied");
        var dima = Scenes.Character("Dima", typeof(DimaManager));
        var sasha = Scenes.Character("Sasha", typeof(SashaManager));
        EngineLoop.RunFrames(3);

        // After three frames Dima is expected to wear the Blood head sprite, and Sasha, marked
        // died, to be inactive.
        Assert.Same(Resources.Load<Sprite>("Sprites/Heroes/Dima/Blood/Head"), dima.GetComponentInChildren<SpriteRenderer>().sprite);
        Assert.False(sasha.gameObject.activeSelf);

        int finished = 0;
        dima.onMoveFinish = () => finished++;
        // The move toward (-3, -1) traces as follows. At 0.3 s x is still 0 while y is between 0
        // and -1, so the vertical leg comes first. At 0.8 s y has reached -1, x is partway, and he
        // faces left.
        dima.SetTarget(new Vector2(-3, -1), true);
        EngineLoop.RunSeconds(0.3f);
        Assert.Equal(0f, dima.transform.position.x);
        Assert.InRange(dima.transform.position.y, -0.9f, -0.1f);
        EngineLoop.RunSeconds(0.5f);
        Assert.InRange(dima.transform.position.x, -2.9f, -0.1f);
        Assert.InRange(dima.transform.position.y, -1.05f, -0.95f);
        Assert.Equal(-1f, dima.transform.localScale.x);
        // onMoveFinish must fire once, after the move ends, and Dima is then no longer found by
        // name.
        Assert.Equal(0, finished);
        EngineLoop.RunSeconds(1);
        Assert.Equal(1, finished);
        Assert.Null(GameObject.Find("Dima"));
    }

    static CharactersManager KostyaByTheHole()
    {
        World.Location("Recess");
        var kostya = Scenes.Character("Kostya", typeof(KostyaManager));
        var hole = new GameObject("Hole");
        hole.transform.position = new Vector3(4, -2, 0);
        EngineLoop.RunFrames(2);
        return kostya;
    }

    [Fact]
    public void AnNpcJumpingIntoTheHoleIsRecordedDeadAndHiddenThereButThePlayerIsNot()
    {
        var kostya = KostyaByTheHole();
        Object.FindObjectOfType<CharactersController>().CallFunction("GiveBugToKostya");
        // The death mission is recorded as soon as the bug is given, while Kostya is still
        // visible; three seconds later he is hidden at the hole.
        Assert.Contains("KostyaDied", World.Game.missions.Keys);
        Assert.True(kostya.gameObject.activeSelf);
        EngineLoop.RunSeconds(3);

        Assert.False(kostya.gameObject.activeSelf);
        Assert.InRange(kostya.transform.position.x, 3.9f, 4.1f);
        Assert.InRange(kostya.transform.position.y, -2.05f, -1.95f);

        KostyaByTheHole();
        // The player entering the cave through the same hole must stay active in the new scene.
        Object.FindObjectOfType<CharactersController>().CallFunction("EnterKostyaCave");
        EngineLoop.RunFrames(4);
        Assert.Equal("KostyaCaveScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(GameObject.FindGameObjectWithTag("Player").activeSelf);
    }

    [Fact]
    public void EllieLeavesTheCafeteriaByTheCookAndTheDoorWhenAFruitIsSpent()
    {
        World.Location("Cafeteria");
        var ellie = Scenes.Character("Ellie", typeof(EllieManager));
        ellie.gameObject.AddComponent<InteractiveManager>().isCharacter = true;
        ellie.transform.position = new Vector3(-3, 0, 0);
        Scenes.Character("Cook", typeof(CookManager)).transform.position = new Vector3(0, -2, 0);
        Scenes.Interactive("Door", new Vector3(4, -2, 0));
        EngineLoop.RunFrames(3);

        GameManager.instance.candyBlock.GetChild(0).GetComponent<Button>().onClick.Invoke();
        EngineLoop.RunSeconds(0.8f);
        // At 0.8 s Ellie has gone down toward the Cook's row without moving sideways, and
        // EllieHallway is not yet set. Three seconds later it is set, and she is at (20, 0, 0).
        Assert.Equal(-3f, ellie.transform.position.x);
        Assert.True(ellie.transform.position.y < -1);
        Assert.DoesNotContain("EllieHallway", World.Game.missions.Keys);
        EngineLoop.RunSeconds(3);

        Assert.Contains("EllieHallway", World.Game.missions.Keys);
        Assert.Equal(new Vector3(20, 0, 0), ellie.transform.position);
    }
}
