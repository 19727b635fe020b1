/*
 * In the Office, the principal's dialog resolution is picked from dopString and the dialog opens
 * immediately. Statue and Bathroom share 51. An unmatched dopString leaves resolutionID at its
 * existing value and still opens that dialog.
 */
using UnityEngine;

public class PrincipalManager : CharactersManager
{
    protected override void Check()
    {
        switch (GameControllers.instance.currentLocation)
        {
            case "Office":

                switch (GameControllers.instance.dopString)
                {
                    case "Yulia":

                        manager.resolutionID = 0;

                        break;

                    case "Kostya":

                        manager.resolutionID = 16;

                        break;

                    case "Hatch":

                        manager.resolutionID = 13;

                        break;

                    case "Hallmonitor":

                        manager.resolutionID = 32;

                        break;

                    case "Statue":

                        manager.resolutionID = 51;

                        break;

                    case "Bathroom":

                        manager.resolutionID = 51;

                        break;

                    case "Ellie":

                        manager.resolutionID = 54;

                        break;

                    case "NoItems":

                        manager.resolutionID = 57;

                        break;

                    case "Cigs":

                        manager.resolutionID = 61;

                        break;

                    case "Knife":

                        manager.resolutionID = 64;

                        break;

                    case "Pass":

                        manager.resolutionID = 66;

                        break;

                    case "Phone":

                        manager.resolutionID = 69;

                        break;

                    case "Key":

                        manager.resolutionID = 72;

                        break;
                }

                // These are the same steps as ShowMessage, but the player's interactive is set and
                // movement reset before the window opens.
                FindObjectOfType<CharactersController>().currentInteractive = manager;
                FindObjectOfType<CharactersController>().ResetMove();
                
                GameManager.instance.ShowDialogWindow(true);

                GameManager.instance.UpdateDialog(manager.resolutionID);
                
                break;
        }
    }
}
