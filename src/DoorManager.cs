/*
 * Loads its configured location and sub-location through the shared GameControllers instance.
 */
using UnityEngine;

public class DoorManager : MonoBehaviour
{
	public string newLocationName;
	public string newLocationSubName;

	public void ToLocation()
	{
		GameControllers.instance.LoadGameScene(newLocationName, newLocationSubName);
	}
}
