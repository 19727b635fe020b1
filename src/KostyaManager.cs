/*
 * In the SchoolYard EndDay sub-scene Kostya walks to the EndDay marker. Everywhere else his setup
 * adds nothing.
 */
using UnityEngine;

public class KostyaManager : CharactersManager
{
    protected override void Check()
    {
        switch (GameControllers.instance.currentLocation)
        {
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
