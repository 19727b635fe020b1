/*
 * Yulia's setup picks her dialog resolution, and in the Classroom her position, from missions and
 * inventory for each location. Her public methods are scripted walks that chain through
 * onMoveFinish. Within each location, later or earlier-listed rules override others as traced
 * below.
 */
using UnityEngine;

public class YuliaManager : CharactersManager
{
    /// <summary>
    /// Played through this object's AudioSource when CarDeath reaches the car.
    /// </summary>
    public AudioClip carDeath;

    protected override void Check()
    {
        switch (GameControllers.instance.currentLocation)
        {
            case "Classroom":

                // Checking the key first avoids a missing-key lookup. A stored count of 0 does not
                // count as having gum.
                if (GameControllers.instance.inventory.objects.ContainsKey("Gum") && GameControllers.instance.inventory.objects["Gum"] > 0)
                {
                    manager.resolutionID = 1;
                }
                
                // Checked after the gum rule. A doll-house or "YuliaNotTell" mission overrides its
                // value of 1, otherwise the 1 stands.
                if (GameControllers.instance.missions.ContainsKey("YuliaDollHouse"))
                {
                    transform.position = GameObject.Find("DollHouse").transform.position;

                    if (GameControllers.instance.missions.ContainsKey("GeneralBlood"))
                    {
                        manager.resolutionID = 42;
                    }

                    else
                    {
                        manager.resolutionID = 4;
                    }
                }
                
                else if (GameControllers.instance.missions.ContainsKey("YuliaNotTell"))
                {
                    manager.resolutionID = 56;
                }
                
                break;

            case "SchoolYard":

                switch (GameControllers.instance.currentLocationSubName)
                {
                    case "EndDay":

                        if (GameControllers.instance.missions.ContainsKey("YuliaEndDay"))
                        {
                            SetTarget(GameObject.Find("TellPosition").transform.position);
                            
                            // The stored bool selects 4. A false value leaves resolutionID as it
                            // was.
                            if (GameControllers.instance.missions["YuliaEndDay"])
                            {
                                manager.resolutionID = 4;
                            }
                        }
                        
                        else
                        {
                            SetTarget(GameObject.Find("EndDay").transform.position);
                        }

                        break;
                }

                break;

            case "Cafeteria":
                // Either of these two mission keys wins over "YuliaLunch".
                if (GameControllers.instance.missions.ContainsKey("Отшил") || GameControllers.instance.missions.ContainsKey("Всё ок"))
                {
                    manager.resolutionID = 2;
                }

                else if (GameControllers.instance.missions.ContainsKey("YuliaLunch"))
                {
                    manager.resolutionID = 4;
                }
                
                break;
            
            case "Recess":
                if (GameControllers.instance.missions.ContainsKey("Отшил") || GameControllers.instance.missions.ContainsKey("Всё ок"))
                {
                    manager.resolutionID = 2;
                }

                else if (GameControllers.instance.missions.ContainsKey("Что-то сделать") && GameControllers.instance.valutes.fruits < 3)
                {
                    manager.resolutionID = 29;
                }

                else if (GameControllers.instance.missions.ContainsKey("FindBucket"))
                {
                    manager.resolutionID = 1;
                }
                
                break;
        }
    }

    /// <summary>
    /// After the Cook and then General, it shows dialog 24, records "FindBucket", retags the Door
    /// and sets the cook's resolutionID to -1.
    /// </summary>
    public void DistractCook()
    {
        SetTarget(GameObject.Find("Cook").transform.position);

        onMoveFinish = delegate
        {
            SetTarget(GameObject.Find("General").transform.position);

            onMoveFinish = delegate
            {
                ShowMessage(24);
                
                GameControllers.instance.AddMission("FindBucket");
                GameObject.Find("Door").tag = "Door";
                GameObject.Find("Cook").GetComponent<InteractiveManager>().resolutionID = -1;
            };
        };
    }

    /// <summary>
    /// 42 is set only when "GeneralBlood" exists, otherwise the current resolution is kept. The
    /// mission is recorded before walking, so a reload places her at the DollHouse through Check.
    /// </summary>
    public void ToDollHouse()
    {
        if (GameControllers.instance.missions.ContainsKey("GeneralBlood"))
        {
            manager.resolutionID = 42;
        }
        
        GameControllers.instance.AddMission("YuliaDollHouse");
        SetTarget(GameObject.Find("DollHouse").transform.position);
    }

    /// <summary>
    /// On reaching the Car, it plays the clip, shifts "CindyShoe" 13 units on its x axis and sends
    /// the Teacher to General. The teacher's own onMoveFinish is left unchanged.
    /// </summary>
    public void CarDeath()
    {
        SetTarget(GameObject.Find("Car").transform.position);

        onMoveFinish = delegate
        {
            GetComponent<AudioSource>().PlayOneShot(carDeath);
            
            GameObject.Find("CindyShoe").transform.Translate(13, 0, 0);
            GameObject.Find("Teacher").GetComponent<TeacherManager>().SetTarget(GameObject.Find("General").transform.position);
        };
    }

    /// <summary>
    /// On reaching the Janitor, the Mop is moved to the world origin before she heads to General.
    /// The callback is not replaced for that second walk.
    /// </summary>
    public void KillJanitor()
    {
        SetTarget(GameObject.Find("Janitor").transform.position);
        
        onMoveFinish = delegate
        {
            GameObject.Find("Mop").transform.position = Vector3.zero;
            SetTarget(GameObject.Find("General").transform.position);
        };
    }
}
