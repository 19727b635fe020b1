/*
 * In the SchoolYard EndDay sub-scene, General walks to EndDayPlayer and starts GameManager's
 * EndDay coroutine on arrival. This is skipped when any classmate's "<name>EndDay" mission exists.
 */
using UnityEngine;

public class GeneralManager : CharactersManager
{
    public bool poisoned;

    protected override void Check()
    {
        switch (GameControllers.instance.currentLocation)
        {
            case "SchoolYard":
                
                switch (GameControllers.instance.currentLocationSubName)
                {
                    case "EndDay":

                        if (GameControllers.instance.missions.ContainsKey("YuliaEndDay") ||
                            GameControllers.instance.missions.ContainsKey("EllieEndDay") ||
                            GameControllers.instance.missions.ContainsKey("SashaEndDay") ||
                            GameControllers.instance.missions.ContainsKey("DimaEndDay") ||
                            GameControllers.instance.missions.ContainsKey("KostyaEndDay") ||
                            GameControllers.instance.missions.ContainsKey("EricEndDay"))
                        {
                            // Any one of the six keys is enough, and return leaves Check without
                            // setting a target.
                            return;
                        }
                        
                        SetTarget(GameObject.Find("EndDayPlayer").transform.position);
                        
                        onMoveFinish = delegate
                        {
                            // Started on this component, so Unity stops the coroutine if this
                            // object is disabled or destroyed.
                            StartCoroutine(GameManager.instance.EndDay());
                        };
                        
                        break;
                }

                break;
        }
    }
}
