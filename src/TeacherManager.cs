/*
 * The teacher's Classroom setup opens dialog 0 in sub-scene "2". When dopString is Office, it
 * picks 29, 14 or 33 from Yulia's missions. Update fires one dialog when fruits reach zero after
 * about a second in GAME state. Other characters call RatOnEric and SetTarget on her.
 */
using UnityEngine;

public class TeacherManager : CharactersManager
{
    #region Vars

    private float delay = 1;
    private bool change;

    #endregion

    protected override void Check()
    {
        switch (GameControllers.instance.currentLocation)
        {
            case "Classroom":
                
                switch (GameControllers.instance.currentLocationSubName)
                {
                    case "2":
                        ShowMessage(0);
                        break;
                }

                // Runs after the sub-scene switch. With sub-scene "2" and dopString "Office",
                // ShowMessage runs twice and the second id wins.
                switch (GameControllers.instance.dopString)
                {
                    case "Office":
                        
                        if (GameControllers.instance.missions.ContainsKey("YuliaDied"))
                        {
                            ShowMessage(29);
                        }

                        else if (GameControllers.instance.missions.ContainsKey("YuliaNotTell"))
                        {
                            ShowMessage(14);
                        }
                        
                        else
                        {
                            ShowMessage(33);
                        }
                        
                        break;
                }
                
                break;
        }
    }

    #region MonoBehaviour

    void Update()
    {
        if (!GameControllers.instance || !GameManager.instance.CurrentStateIs(GameState.GAME))
        {
            return;
        }
        
        // Counts down only while the game is in the GAME state. It starts at 1, so roughly one
        // second of play must pass.
        delay -= Time.deltaTime;

        if (delay < 0 && !change && GameControllers.instance.valutes.fruits == 0)
        {
            // Set before the switch, so the chance is spent even in locations or sub-scenes with
            // no message.
            change = true;

            switch (GameControllers.instance.currentLocation)
            {
                case "SchoolYard":

                    ShowMessage(17);

                    break;

                case "Classroom":

                    switch (GameControllers.instance.currentLocationSubName)
                    {
                        case "1":

                            ShowMessage(36);

                            break;

                        case "Lunch":

                            ShowMessage(36);

                            break;
                    }

                    break;

                case "Recess":

                    ShowMessage(44);

                    break;
            }
        }
    }

    #endregion

    /// <summary>
    /// ContainsKey alone decides this, so a "HallPass" entry counts even with a count of zero. Once
    /// "TeacherGivePass" is recorded, her dialog becomes 27.
    /// </summary>
    public void RatOnEric()
    {
        if (GameControllers.instance.inventory.objects.ContainsKey("HallPass"))
        {
            GameControllers.instance.AddMission("TeacherGivePass");
            manager.resolutionID = 27;
        }
    }

    /// <summary>
    /// Unlike HallMonitorManager.DisableConvoy, this only sets her resolutionID to -1.
    /// </summary>
    public void DisableConvoy()
    {
        manager.resolutionID = -1;
    }

    /// <summary>
    /// The empty callback replaces any earlier one, so nothing runs on reaching the Statue.
    /// </summary>
    public void ToStatue()
    {
        SetTarget(GameObject.Find("Statue").transform.position);
        
        onMoveFinish = delegate
        {
            
        };
    }

    /// <summary>
    /// On reaching Sasha, it clears General's "hit" flag, heads to General and queues dialog 14. It
    /// then records "SashaDied" and hides Sasha. GameObject.Find only returns active objects, so
    /// Sasha must still be active at that point.
    /// </summary>
    public void SaveGeneral()
    {
        SetTarget(GameObject.Find("Sasha").transform.position);

        onMoveFinish = delegate
        {
            GameObject.Find("General").GetComponent<Animator>().SetBool("hit", false);
            
            SetTarget(GameObject.Find("General").transform.position);

            onMoveFinish = delegate
            {
                ShowMessage(14);
            };

            GameControllers.instance.AddMission("SashaDied");

            GameObject.Find("Sasha").SetActive(false);
        };
    }
}
