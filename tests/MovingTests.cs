/*
 * Moves the player in the Recess with key presses and input axes and checks the speech bubble
 * shown near objects. ObjectAt places an interactive object 1.5 units up with the given tag. It
 * adds a MessageHere child one unit above it, where the bubble is expected to attach, and the two
 * frames let its components start.
 */
using UnityEngine;
using Xunit;

public class MovingTests
{
    static GameObject Bubble()
    {
        return GameObject.FindGameObjectWithTag("Message");
    }

    static InteractiveManager ObjectAt(string name, float x, string tag = "Interactive")
    {
        var thing = Scenes.Interactive(name, new Vector3(x, 1.5f, 0));
        thing.tag = tag;
        var here = new GameObject("MessageHere").transform;
        here.SetParent(thing.transform);
        here.localPosition = new Vector3(0, 1, 0);
        EngineLoop.RunFrames(2);
        return thing;
    }

    [Fact]
    public void KeysAndArrowsMoveThePlayerAndTouchingAnObjectShowsABubbleThatOpensItsDialog()
    {
        World.Location("Recess");
        var player = Object.FindObjectOfType<CharactersController>();
        var body = player.GetComponent<Rigidbody2D>();
        var box = ObjectAt("DlgBox", 2);
        box.resolutionID = 1;

        EngineLoop.SetAxis("Horizontal", 1);
        Program.Press("left", 0.2f);
        // A 0.2 second press left is expected to carry the player to about x -1 and flip him to
        // face left. Afterwards he must be at rest with the stick image off.
        Assert.InRange(player.transform.position.x, -1.1f, -0.9f);
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal("stick_off", GameManager.instance.stickImage.sprite.name);

        EngineLoop.SetAxis("Vertical", 1);
        EngineLoop.RunFrames(2);
        // With both axes at 1 the velocity is expected to be (5, 2), and the player turns back to
        // face right.
        Assert.Equal(new Vector2(5, 2), body.velocity);
        Assert.Equal(1, player.transform.localScale.x);
        EngineLoop.SetAxis("Vertical", 0);
        Program.Walk("right", 0.5f);
        Assert.Same(box.transform.Find("MessageHere"), Bubble().transform.parent);

        // Walking away must remove the bubble; coming back and tapping opens the box's dialog for
        // resolution 1.
        Program.Walk("left", 0.3f);
        Assert.Null(Bubble());
        Program.Walk("right", 0.3f);
        Program.Tap();
        EngineLoop.RunSeconds(1);
        Assert.True(GameManager.instance.dialogPanel.activeSelf);
        Assert.Equal("Pay up.", World.Text("Dialog Text"));
    }

    [Fact]
    public void AMissionGatedObjectShowsNoBubbleUntilTheMissionAndADoorBubbleLeadsToItsLocation()
    {
        World.Location("Recess");
        var gated = ObjectAt("DlgBox", 2);
        gated.needMission = "DlgPass";
        var door = ObjectAt("DlgDoor", -2, "Door");
        door.gameObject.AddComponent<DoorManager>().newLocationName = "Classroom";

        Program.Walk("right", 0.3f);
        // The gated box must show no bubble until DlgPass is added; the door's bubble then sends
        // the player to the Classroom scene and location.
        Assert.Null(Bubble());
        Program.Walk("left", 0.3f);
        World.Game.AddMission("DlgPass");
        Program.Walk("right", 0.3f);
        Assert.NotNull(Bubble());

        Program.Walk("left", 0.6f);
        Assert.Same(door.transform.Find("MessageHere"), Bubble().transform.parent);
        Program.Tap();
        Assert.Equal("ClassroomScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal("Classroom", World.Game.currentLocation);
    }
}
