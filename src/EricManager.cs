/*
 * Eric's setup switches his dialog to 2 in the Cafeteria and 9 in Recess once "GetLaser" is
 * recorded. In the SchoolYard EndDay sub-scene he walks to TellPosition if "EricEndDay" exists,
 * otherwise to EndDay. PayOffCook and DistractTeacher are scripted walks that retag the Door
 * object.
 */
using UnityEngine;

public class EricManager : CharactersManager
{
    protected override void Check()
    {
        switch (GameControllers.instance.currentLocation)
        {
            case "Cafeteria":

                if (GameControllers.instance.missions.ContainsKey("GetLaser"))
                {
                    manager.resolutionID = 2;
                }

                break;

            case "Recess":

                if (GameControllers.instance.missions.ContainsKey("GetLaser"))
                {
                    manager.resolutionID = 9;
                }

                break;

            case "SchoolYard":

                switch (GameControllers.instance.currentLocationSubName)
                {
                    case "EndDay":

                        if (GameControllers.instance.missions.ContainsKey("EricEndDay"))
                        {
                            SetTarget(GameObject.Find("TellPosition").transform.position);
                        }
                        
                        else
                        {
                            SetTarget(GameObject.Find("EndDay").transform.position);
                        }

                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Walks to the Cook, then to General, and shows dialog 10 there. The Door is retagged on
    /// reaching the cook, before the second walk ends.
    /// </summary>
    public void PayOffCook()
    {
        SetTarget(GameObject.Find("Cook").transform.position);

        onMoveFinish = delegate
        {
            SetTarget(GameObject.Find("General").transform.position);
            
            GameObject.Find("Door").tag = "Door";

            onMoveFinish = delegate
            {
                    
                ShowMessage(10);
            };
        };
    }

    /// <summary>
    /// The teacher reacts first: RatOnEric may switch her dialog if the player holds a HallPass.
    /// Then "GetLaser" is recorded and Eric stops 1.5 units left of the teacher at her height. The
    /// Door is retagged on arrival.
    /// </summary>
    public void DistractTeacher()
    {
        GameObject.Find("Teacher").GetComponent<TeacherManager>().RatOnEric();
        GameControllers.instance.AddMission("GetLaser");

        SetTarget(new Vector2(GameObject.Find("Teacher").transform.position.x - 1.5f, GameObject.Find("Teacher").transform.position.y));

        onMoveFinish = delegate
        {
            GameObject.Find("Door").tag = "Door";
        };
    }
}
