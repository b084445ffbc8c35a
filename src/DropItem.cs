/*
 * Rolls whether DropItemPrefab drops: ChanceToDrop is clamped to 0–100 and then multiplied by the
 * score manager's current multiplier.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DropItem
{
	public GameObject DropItemPrefab;
	public int ChanceToDrop = 100;


	public DropItem()
	{

	}

	public bool CanDrop()
	{
		if(ChanceToDrop < 0)
		{
			ChanceToDrop = 0;
		}
		else if(ChanceToDrop > 100)
		{
			ChanceToDrop = 100;
		}

		int adjustedChance = ChanceToDrop * ScoreManager.instance.getCurrentMuliplier();

		int randomNum = UnityEngine.Random.Range(0,100);

		// Example: a chance of 30 with multiplier 2 gives 60, so rolls 0–59 drop.
		if(randomNum < adjustedChance)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
