/*
 * Adds one successful and one failed plan, opens the planner from the pause menu and checks each
 * plan's label and colour: green for success, red otherwise.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlannerTests
{
    [Fact]
    public void ThePlannerListsThePlansGreenForSuccessRedOtherwiseAndRebuildsOnReopening()
    {
        World.Location("SchoolYard");
        World.Game.planners.Add(new Planner { text = "PlannerTestsDone", success = true });
        World.Game.planners.Add(new Planner { text = "PlannerTestsFailed", success = false });
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.RunFrames(2);

        // Opening, leaving and opening again must still give exactly two entries, so the list is
        // rebuilt rather than added to on each opening.
        World.Click("Planner");
        World.Click("Back");
        World.Click("Planner");

        var plans = GameObject.Find("Plans").transform.Cast<Transform>().ToList();
        Assert.Equal(2, plans.Count);
        Assert.Equal("PlannerTestsDone", plans[0].GetComponentInChildren<Text>().text);
        Assert.Equal(Color.green, plans[0].GetComponent<Image>().color);
        Assert.Equal("PlannerTestsFailed", plans[1].GetComponentInChildren<Text>().text);
        Assert.Equal(Color.red, plans[1].GetComponent<Image>().color);
    }
}
