/*
 * Tracks per-name object counts for the current run, and unlock flags for items named after
 * TextAsset resources. Counts can be copied into a location or day snapshot and copied back later,
 * replacing whatever was collected since. Unlock flags are read from PlayerPrefs on construction;
 * counts and flags are both written back with the item name as the key.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory
{
	public string[] locations = { "BedRoom", "SchoolYard", "Classroom1", "Caffeteria", "Recess", "Classroom2", "SchoolYardEndDay" };

	public List<string> itemNames;
	public Dictionary<string, int> objects;
	public Dictionary<string, bool> items;

    public Dictionary<string, int> startLocationObjects;
    public Dictionary<string, int> startDayObjects;

	public Inventory()
	{
		itemNames = new List<string>();
		// Each TextAsset in this folder contributes its asset name as an unlockable item name;
		// RestoreValutes then reads one flag per name.
		var units = Resources.LoadAll<TextAsset>("Dialogs/Russian/objects/unlockableobjects");

		foreach (var unit in units)
			itemNames.Add(unit.name);
		
		objects = new Dictionary<string, int>();

        startDayObjects = new Dictionary<string, int>();
        startLocationObjects = new Dictionary<string, int>();

		items = new Dictionary<string, bool>();
		RestoreValutes();
	}

    public void SaveOrRestoreLocation(bool save)
    {
        // Saving copies every entry into the snapshot; restoring replaces objects with it, so
        // counts gained after the save are lost. Restoring does not write PlayerPrefs.
        if (save)
        {
            startLocationObjects.Clear();
            foreach (var key in objects.Keys)
            {
                startLocationObjects.Add(key, objects[key]);
            }
        }
        else
        {
            objects.Clear();
            foreach (var key in startLocationObjects.Keys)
            {
                objects.Add(key, startLocationObjects[key]);
            }
        }
    }

    public void SaveOrRestoreDay(bool save)
    {
        if (save)
        {
            startDayObjects.Clear();
            foreach (var key in objects.Keys)
            {
                startDayObjects.Add(key, objects[key]);
            }
        }
        else
        {
            objects.Clear();
            foreach (var key in startDayObjects.Keys)
            {
                objects.Add(key, startDayObjects[key]);
            }
        }
    }

	public void ChangeObjectValue(string name, int change)
	{
		if (objects.ContainsKey(name))
		{
			objects[name] += change;
		}
		else
		{
			objects.Add(name, 1);
		}
		SaveValutes();
	}

	public void OpenItem(string name)
	{
		// Changes memory only; the flag reaches PlayerPrefs on the next SaveValutes.
		items[name] = true;
	}

	public void RestoreValutes()
	{
		foreach (var item in itemNames)
		{
			// Any stored non-zero value counts as unlocked; a missing key reads as 0, locked.
			items[item] = PlayerPrefs.GetInt(item, 0) == 0 ? false : true;
		}
	}

	public void SaveValutes()
	{
		foreach (var item in objects.Keys)
		{
			PlayerPrefs.SetInt(item, objects[item]);
		}

		foreach (var item in items.Keys)
		{
			PlayerPrefs.SetInt(item, items[item] ? 1 : 0);
		}

		PlayerPrefs.Save();
	}
}
