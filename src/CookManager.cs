/*
 * Opens the cook's dialog 12 in the Cafeteria once fruits reach zero. This happens after about a
 * second spent in the GAME state, and only once per instance.
 */
#region using

using UnityEngine;

#endregion

public class CookManager : CharactersManager
{
    #region Vars
    
    private float delay = 1;
    private bool change;

    #endregion

    protected override void Check()
    {
        
    }

    private void Update()
    {
        if (!GameControllers.instance || !GameManager.instance.CurrentStateIs(GameState.GAME))
        {
            return;
        }
        
        delay -= Time.deltaTime;

        if (delay < 0 && !change && GameControllers.instance.valutes.fruits == 0)
        {
            // Set before the location switch, so outside the Cafeteria the one chance is used up
            // and no message is shown.
            change = true;

            switch (GameControllers.instance.currentLocation)
            {
                case "Cafeteria":

                    ShowMessage(12);

                    break;
            }
        }
    }
}
