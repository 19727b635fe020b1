/*
 * The hall monitor hides or opens dialog 0 in the Bathroom depending on the previous base
 * location. In the Hallway it hides and retags three doors when arriving from the Cafeteria.
 * Update shows dialog 6 (Hallway) or 11 (Bathroom) once when fruits reach zero. In the Hallway,
 * with dopString Cafeteria or Classroom, it follows the player while convoy is on.
 */
#region using

using UnityEngine;

#endregion

public class HallMonitorManager : CharactersManager
{
    #region Vars

    /// <summary>
    /// convoy is switched by touching the player; the canConvoy flag, set by DisableConvoy, keeps
    /// it from turning back on when they separate.
    /// </summary>
    private bool convoy = true;
    /// <summary>
    /// Only gates re-enabling on separation. DisableConvoy does not clear convoy, so following
    /// continues until the next contact with the player.
    /// </summary>
    private bool canConvoy = true;
    /// <summary>
    /// Shared by both location branches, so at most one of the fruit-zero dialogs appears per
    /// instance.
    /// </summary>
    private bool showed;

    #endregion

    protected override void Check()
    {
        switch (GameControllers.instance.currentLocation)
        {
            case "Bathroom":

                // lastBaseLocation is the base location the player came from.
                if (GameControllers.instance.lastBaseLocation == "Classroom")
                {
                    gameObject.SetActive(false);
                }

                else
                {
                    ShowMessage(0);
                }

                break;

            case "Hallway":

                if (GameControllers.instance.lastBaseLocation == "Cafeteria")
                {
                    gameObject.SetActive(false);

                    GameObject.Find("BathroomDoor").tag = "Door";
                    GameObject.Find("PrincipalDoor").tag = "Interactive";
                    GameObject.Find("ClassRoomDoorHallway").tag = "Interactive";
                }

                break;
        }
    }

    #region MonoBehaviour

    void Update()
    {
        switch (GameControllers.instance.currentLocation)
       	{
            case "Hallway":

		        if (!showed && GameControllers.instance.valutes.fruits == 0)
		        {
		            showed = true;

		            ShowMessage(6);
		        }

                switch (GameControllers.instance.dopString)
                {
                    case "Cafeteria":
                    case "Classroom":

                        if (convoy)
                        {
                            // Called every frame while convoy is true, so a new MoveToTarget run
                            // starts each frame toward the player's current position.
                            SetTarget(GameObject.FindGameObjectWithTag("Player").transform.position);
                        }

                        break;
                }
                
                break;

            case "Bathroom":

                if (!showed && GameControllers.instance.valutes.fruits == 0)
		        {
		            showed = true;

                    ShowMessage(11);
		        }
                
                break;
        }
    }

    #endregion

    #region Collision

    /// <summary>
    /// Touching the player stops following. OnCollisionExit2D turns it back on only while canConvoy
    /// is true.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            convoy = false;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && canConvoy)
        {
            convoy = true;
        }
    }

    #endregion

    public void DisableConvoy()
    {
        canConvoy = false;
    }
}
