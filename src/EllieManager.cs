/*
 * Ellie's setup shows the burst balloon if "BALOONBOOM" was recorded and walks her to EndDay in
 * the SchoolYard EndDay sub-scene. In the Cafeteria it hides her after she has left, or starts her
 * departure when fruits equal 3. Update also watches for fruits equal to 4 there. MoveToHallway
 * chains two walks through onMoveFinish.
 */
using UnityEngine;

public class EllieManager : CharactersManager
{
    #region Vars

    /// <summary>
    /// Shared by Check and Update so the departure starts only once per instance, whichever fires
    /// first.
    /// </summary>
    private bool moved;

    #endregion

    #region MonoBehaviour

    protected override void Check()
    {
        if (GameControllers.instance.missions.ContainsKey("BALOONBOOM"))
        {
            GameObject.Find("Baloon").SetActive(false);
            
            GameObject.Find("BaloonBroken").GetComponent<SpriteRenderer>().color = Color.white;
        }
        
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

            case "Cafeteria":

                if (GameControllers.instance.missions.ContainsKey("EllieHallway"))
                {
                    gameObject.SetActive(false);
                }

                switch (GameControllers.instance.currentLocationSubName)
                {
                    case "" :

                        if (!moved && GameControllers.instance.valutes.fruits == 3)
                        {
                            moved = true;
                            MoveToHallway();
                        }

                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Checked every frame while Ellie is active. This covers the case where fruits become 4 after
    /// setup has already run.
    /// </summary>
    public void Update()
    {
        switch (GameControllers.instance.currentLocation)
        {
            case "Cafeteria":

                switch (GameControllers.instance.currentLocationSubName)
                {
                    case "" :

                        if (!moved && GameControllers.instance.valutes.fruits == 4)
                        {
                            moved = true;
                            
                            MoveToHallway();
                        }

                        break;
                }

                break;
        }
    }

    #endregion

    /// <summary>
    /// Hides the whole balloon and makes the broken one visible by setting its color to white. It
    /// records "BALOONBOOM" so Check restores this state on later loads. In the Classroom it also
    /// switches Yulia's dialog to 2.
    /// </summary>
    public void BoomBaloon()
    {
        GameObject.Find("Baloon").SetActive(false);
        GameObject.Find("BaloonBroken").GetComponent<SpriteRenderer>().color = Color.white;
        
        GameControllers.instance.AddMission("BALOONBOOM");

        switch (GameControllers.instance.currentLocation)
        {
            case "Classroom":
                GameObject.Find("Yulia").GetComponent<InteractiveManager>().resolutionID = 2;
                break;
        }
    }

    /// <summary>
    /// Walks to the Cook first. On arrival it targets the Door and records "EllieHallway", so the
    /// mission is stored at the cook, not at the door. On reaching the door, manager.Hide runs.
    /// </summary>
    public void MoveToHallway()
    {
        SetTarget(GameObject.Find("Cook").transform.position);

        onMoveFinish = delegate
        {
            SetTarget(GameObject.Find("Door").transform.position);
            GameControllers.instance.AddMission("EllieHallway");

            onMoveFinish = delegate
            {
                manager.Hide();
            };
        };
    }

    /// <summary>
    /// Fires the "surprised" animator trigger.
    /// </summary>
    public void Surprise()
    {
        PlayAnimation("surprised");
    }
}
