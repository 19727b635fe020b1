/*
 * In Recess, the janitor is shifted 10 units right if "TeacherDied" is recorded. Otherwise, after
 * "GetLaserFromBathroom", he is placed one unit left of Eric with dialog 4. His public methods
 * script multi-step walks by reassigning onMoveFinish inside each callback.
 */
using UnityEngine;

public class JanitorManager : CharactersManager
{
    protected override void Check()
    {
        switch (GameControllers.instance.currentLocation)
        {
            case "Recess":

                if (GameControllers.instance.missions.ContainsKey("TeacherDied"))
                {
                    transform.Translate(10, 0, 0);
                }
                
                else if (GameControllers.instance.missions.ContainsKey("GetLaserFromBathroom"))
                {
                    transform.position = new Vector2(GameObject.Find("Eric").transform.position.x - 1, GameObject.Find("Eric").transform.position.y);
                    manager.resolutionID = 4;
                }

                break;
        }
    }

    /// <summary>
    /// At the trash can, the Garbage sprite under child "Body 2" is made visible by setting its
    /// color to white. Then he walks to the Door, where Eric's dialog becomes 5 and manager.Hide
    /// runs.
    /// </summary>
    public void ThrowTrash()
    {
        SetTarget(GameObject.Find("TrashCanCafeteria").transform.position);

        onMoveFinish = delegate
        {
            transform.Find("Body 2").Find("Garbage").GetComponent<SpriteRenderer>().color = Color.white;
            
            SetTarget(GameObject.Find("Door").transform.position);

            onMoveFinish = delegate
            {
                GameObject.Find("Eric").GetComponent<InteractiveManager>().resolutionID = 5;
                    
                manager.Hide();
            };
        };
    }

    /// <summary>
    /// Plays "beat" on reaching Dima, then walks to General and shows dialog 12.
    /// </summary>
    public void KillDima()
    {
        SetTarget(GameObject.Find("Dima").transform.position);

        onMoveFinish = delegate
        {
            PlayAnimation("beat");
            
            SetTarget(GameObject.Find("General").transform.position);

            onMoveFinish = delegate
            {
                ShowMessage(12);
            };
        };
    }

    /// <summary>
    /// Teleports to a fixed point before walking to General, then shows dialog 0.
    /// </summary>
    public void KillInCloset()
    {
        transform.position = new Vector3(5.8f, 0.5f, 0);
        
        SetTarget(GameObject.Find("General").transform.position);

        onMoveFinish = delegate
        {
            ShowMessage(0);
        };
    }

    /// <summary>
    /// Patrols between Find1 and Find2. Each arrival at Find2 calls Find again, so the cycle
    /// repeats until onMoveFinish is replaced.
    /// </summary>
    public void Find()
    {
        SetTarget(GameObject.Find("Find1").transform.position);

        onMoveFinish = delegate
        {
            SetTarget(GameObject.Find("Find2").transform.position);

            onMoveFinish = delegate
            {
                Find();
            };
        };
    }
}
