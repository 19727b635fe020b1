/*
 * Moves between locations by door bubbles, story actions and LoadGameScene. It checks what each
 * arrival carries over: the last base location, the extra string, fruits, door tags, missions and
 * the state of the characters present. Arrive places the named interactive objects at (-8, -3)
 * right after the loading frame, so they exist in the new scene before the remaining frames run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TravelTests
{
    /// <summary>Runs the frame that loads the scene, adds what the scene holds, then lets GameManager.Init run.</summary>
    static void Arrive(params string[] objects)
    {
        EngineLoop.RunFrames(1);
        foreach (var name in objects)
            Scenes.Interactive(name, new Vector3(-8, -3, 0));
        EngineLoop.RunFrames(3);
    }

    [Fact]
    public void ADoorLeadsToTheHallwayWhichOpensTheClassroomDoorsAndReenteringUndoesItsProgress()
    {
        World.Location("Classroom");
        var game = World.Game;
        game.AddMission("TrvBefore");
        GameManager.instance.candyBlock.GetChild(0).GetComponent<Button>().onClick.Invoke();
        var door = Scenes.Interactive("ClassroomDoor", new Vector3(0, 1.5f, 0));
        door.tag = "Door";
        var doorManager = door.gameObject.AddComponent<DoorManager>();
        doorManager.newLocationName = "Hallway";
        doorManager.newLocationSubName = "";
        EngineLoop.RunFrames(2);

        var bubble = GameObject.FindGameObjectWithTag("Message");
        // The door's bubble is touched at its screen position, so the trip uses the same touch
        // path as a player.
        EngineLoop.Touch(Camera.main.WorldToScreenPoint(bubble.transform.position));
        Arrive("ClassRoomDoorHallway", "JanitorHallwayDoor");

        Assert.Equal("HallwayScene", SceneManager.GetActiveScene().name);
        Assert.Equal("Classroom", game.lastBaseLocation);
        Assert.Equal("Classroom", game.dopString);
        // The Hallway records Classroom as both last base location and extra string, has fruits at
        // 4, and turns both classroom doors into doors.
        Assert.Equal(4, game.valutes.fruits);
        Assert.Equal("Door", GameObject.Find("ClassRoomDoorHallway").tag);
        Assert.Equal("Door", GameObject.Find("JanitorHallwayDoor").tag);

        game.AddMission("TrvInHallway");
        game.LoadGameScene("Hallway");
        // Loading the Hallway again drops the mission gained there and leaves only the one held on
        // entry.
        Assert.Equal(new[] { "TrvBefore" }, game.missions.Keys.ToArray());
    }

    [Fact]
    public void FruitsResetPerPlaceExceptFromTheHallwayAndTheBedRoomStartsANewDay()
    {
        World.Location("Hallway");
        var game = World.Game;
        game.valutes.ChangeFruits(2, true);

        game.LoadGameScene("Cafeteria");
        // Fruits set to 2 in the Hallway stay 2 in the Cafeteria. Going on to Recess resets them
        // to 5 and keeps the passed note as extra string. Set to 1 there, they are 5 again in the
        // Classroom, where the extra string is Recess, the last base location.
        Assert.Equal(2, game.valutes.fruits);
        game.LoadGameScene("Recess", "", "TrvNote");
        Assert.Equal(5, game.valutes.fruits);
        Assert.Equal("Cafeteria", game.lastBaseLocation);
        Assert.Equal("TrvNote", game.dopString);
        game.valutes.ChangeFruits(1, true);
        game.LoadGameScene("Classroom");
        Assert.Equal(5, game.valutes.fruits);
        Assert.Equal("Recess", game.lastBaseLocation);
        Assert.Equal("Recess", game.dopString);

        game.AddMission("TrvDay");
        game.inventory.ChangeObjectValue("Knife", 1);
        game.LoadGameScene("BedRoom");
        // The BedRoom is a new day: fruits are back to 3, and the mission and knife gained
        // beforehand are cleared.
        EngineLoop.RunFrames(3);
        Assert.Equal("BedRoomScene", SceneManager.GetActiveScene().name);
        Assert.Equal(3, game.valutes.fruits);
        Assert.Empty(game.missions);
        Assert.Empty(game.inventory.objects);
    }

    [Fact]
    public void TheOfficeEnteredFromTheHallwayIsEmptyAndTheTeacherAnswersWhoComesBackFromIt()
    {
        World.Location("Hallway");
        Object.FindObjectOfType<CharactersController>().CallFunction("EnterOffice");
        EngineLoop.RunFrames(1);
        var principal = Scenes.Character("Principal", typeof(PrincipalManager));
        var yulia = Scenes.Character("Yulia", typeof(YuliaManager));
        Arrive("OfficeDoor");

        Assert.Equal("OfficeScene", SceneManager.GetActiveScene().name);
        // Entered from the Hallway, the Office keeps the Principal and Yulia inactive and its door
        // only interactive.
        Assert.False(principal.gameObject.activeSelf);
        Assert.False(yulia.gameObject.activeSelf);
        Assert.Equal("Interactive", GameObject.Find("OfficeDoor").tag);

        Object.FindObjectOfType<CharactersController>().CallFunction("NotExpelled");
        EngineLoop.RunFrames(1);
        var teacher = Scenes.Character("Teacher", typeof(TeacherManager));
        teacher.gameObject.AddComponent<InteractiveManager>().isCharacter = true;
        EngineLoop.RunFrames(3);

        Assert.Equal("ClassroomScene", SceneManager.GetActiveScene().name);
        // The teacher met on coming back is expected to use resolution 14 and open the dialog at
        // once.
        Assert.Equal(14, teacher.GetComponent<InteractiveManager>().resolutionID);
        Assert.True(GameManager.instance.dialogPanel.activeSelf);
    }
}
