/*
 * In Recess, once "GetLaserFromBathroom" is recorded, Dima's interaction switches to resolution
 * 10. In the SchoolYard "EndDay" sub-scene he walks to the EndDay marker.
 */
using UnityEngine;

public class DimaManager : CharactersManager
{
    protected override void Check()
    {
        switch (GameControllers.instance.currentLocation)
        {
            case "Recess":

                if (GameControllers.instance.missions.ContainsKey("GetLaserFromBathroom"))
                {
                    manager.resolutionID = 10;
                }

                break;

            case "SchoolYard":

                switch (GameControllers.instance.currentLocationSubName)
                {
                    case "EndDay":

                        SetTarget(GameObject.Find("EndDay").transform.position);

                        break;
                }

                break;
        }
    }
}
