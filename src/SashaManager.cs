/*
 * In the SchoolYard main sub-scene, when money is at least 3, Sasha walks to the player and, on
 * arrival, takes over the interaction with dialog 10. In EndDay she walks to the marker. In Recess
 * she switches to dialog 1 after "DistractionTriggers". In the Cafeteria, "StabbedSasha" swaps in
 * the bloody hallway background and moves her body and tile objects.
 */
using UnityEngine;

public class SashaManager : CharactersManager
{
    protected override void Check()
    {
        switch (GameControllers.instance.currentLocation)
        {
            case "SchoolYard":

                switch (GameControllers.instance.currentLocationSubName)
                {
                    case "":

                        if (GameControllers.instance.valutes.money >= 3)
                        {
                            // Assigned before SetTarget, so it is already in place if the walk
                            // ends inside SetTarget because she starts next to the player.
                            onMoveFinish = delegate
                            {
                                // Clears the flag MoveToTarget has just set to true, so
                                // movedSuccess reads false after this meeting.
                                movedSuccess = false;

                                FindObjectOfType<CharactersController>().currentInteractive = manager;
                                FindObjectOfType<CharactersController>().ResetMove();
                                
                                GameManager.instance.UpdateDialog(10);
                            };

                            // Targets the player's position at this moment. Later player movement
                            // is not followed.
                            SetTarget(GameObject.FindGameObjectWithTag("Player").transform.position);
                        
                            // The window opens as soon as the walk starts, while the dialog
                            // content is filled only on arrival.
                            GameManager.instance.ShowDialogWindow(true);
                        }

                        break;

                    case "EndDay":

                        SetTarget(GameObject.Find("EndDay").transform.position);

                        break;
                }

                break;

            case "Recess":

                if (GameControllers.instance.missions.ContainsKey("DistractionTriggers"))
                {
                    GetComponent<InteractiveManager>().resolutionID = 1;
                }

                break;

            case "Cafeteria":

                if (GameControllers.instance.missions.ContainsKey("StabbedSasha"))
                {
                    GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Backgrounds/hallway_blood");

                    GameObject.Find("SashaBodyHallway").transform.position = new Vector2(0.56f, -2.62f);
                    GameObject.Find("SashaTile").transform.position = new Vector2(-1.54f, -3.31f);
                }

                break;
        }
    }

    /// <summary>
    /// Walks to the Door and deactivates on arrival.
    /// </summary>
    public void GoToDoor()
    {
        SetTarget(GameObject.Find("Door").transform.position);
        
        onMoveFinish = delegate
        {
            gameObject.SetActive(false);
        };
    }
}
