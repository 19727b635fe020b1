/*
 * Holds the player's money, total money and fruits, writing them to PlayerPrefs after each change,
 * with money also snapshotted per location and per day.
 */
using UnityEngine;

public class Valutes
{
	public float stealMoney;
	public float money;
	public float moneyAll;
	public int fruits;

	public float startMoneyLocation;
	public float startMoneyDay;

	public Valutes()
	{
		RestoreValutes();
	}

	public void ChangePoints(float change)
	{
		money += change;
		SaveValutes();
	}

	public void ChangePointsAll(float change)
	{
		moneyAll += change;
		SaveValutes();
	}

	/// <summary>
	/// set replaces instead of adding: with 2 fruits, ChangeFruits(3) gives 5 and ChangeFruits(3,
	/// true) gives 3.
	/// </summary>
	public void ChangeFruits(int change, bool set = false)
	{
		if (!set)
			fruits += change;
		else
			fruits = change;
		SaveValutes();
	}

	public void SaveOrRestoreLocation(bool save)
	{
		if (save)
		{
			startMoneyLocation = money;
		}
		else
		{
			money = startMoneyLocation;
			SaveValutes();
		}
	}

	public void SaveOrRestoreDay(bool save)
	{
		if (save)
		{
			startMoneyDay = money;
		}
		else
		{
			money = startMoneyDay;
			SaveValutes();
		}
	}

	public void RestoreValutes()
	{
		money = PlayerPrefs.GetFloat("money", 0);
		// Defaults when nothing is stored: money 0, moneyAll 5, fruits 3.
		moneyAll = PlayerPrefs.GetFloat("moneyAll", 5);
		fruits = PlayerPrefs.GetInt("fruits", 3);
	}

	public void SaveValutes()
	{
		PlayerPrefs.SetFloat("money", money);
		PlayerPrefs.SetFloat("moneyAll", moneyAll);
		PlayerPrefs.SetInt("fruits", fruits);
	}
}
