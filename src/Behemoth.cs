using UnityEngine;

/// <summary>
/// The blocking enemy. It walks its lane like the others and, while blockable enemies stand behind
/// it in a lane beside it, plays the block clip towards that side with that side's reach collider
/// on, so shots in that lane hit the reach and enemies behind it wait.
/// </summary>
public class Behemoth : EnemyStatus
{
	public Collider leftCollider;												// the reach collider over the lane to the left (lane - 1)
	public Collider rightCollider;												// the reach collider over the lane to the right (lane + 1)
	
	private bool playingBlock;													// true while the unit blocks to either side
	
	/// <summary>
	/// Moves the enemy, then blocks towards each side that has blockable enemies behind it.
	/// </summary>
	public override void MoveEnemy()
	{
		base.MoveEnemy();
		
		// Only a spawned unit that is alive and not cheering blocks
		bool blockLeft = hitPoints > 0 && !victory && spawned && CheckEnemiesBehind(BehemothReachCollider.laneDirection.left);
		bool blockRight = hitPoints > 0 && !victory && spawned && CheckEnemiesBehind(BehemothReachCollider.laneDirection.right);
		
		leftCollider.enabled = blockLeft;
		rightCollider.enabled = blockRight;
		playingBlock = blockLeft || blockRight;
		
		// Both block clips share a layer over the walk, so one side's clip plays at a time
		if(blockLeft)
		{
			animations.PlayAnim("BLOCKLEFT");
		}
		else if(blockRight)
		{
			animations.PlayAnim("BLOCKRIGHT");
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this unit is blocking.
	/// </summary>
	public bool GetPlayingBlock()
	{
		return playingBlock;
	}
	
	/// <summary>
	/// Checks for blockable enemies behind this unit, from its row back to row 0, in the lane on the given side.
	/// </summary>
	public bool CheckEnemiesBehind(BehemothReachCollider.laneDirection direction)
	{
		return CheckEnemiesBehind(direction, 0);
	}
	
	/// <summary>
	/// Checks for blockable enemies behind this unit within shotgun range (rows 4 to 7), in the lane on the given side.
	/// </summary>
	public bool CheckEnemiesBehindInShotgunRange(BehemothReachCollider.laneDirection direction)
	{
		return CheckEnemiesBehind(direction, 4);
	}
	
	/// <summary>
	/// Checks the rows from this unit's row back to lastRow in the lane on the given side.
	/// </summary>
	bool CheckEnemiesBehind(BehemothReachCollider.laneDirection direction, int lastRow)
	{
		int sideLane = direction == BehemothReachCollider.laneDirection.left ? lane - 1 : lane + 1;
		
		for(int row = currentRow; row >= lastRow; row--)
		{
			if(NewGameManager.instance.IsBlockableEnemyAtLocation(this, sideLane, row))
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Kills the enemy and hands it back to the behemoth pool.
	/// </summary>
	public override void KillEnemy()
	{
		// Stop the movement invoke before the unit goes back to the pool
		CancelInvoke();
		
		NewGameManager.instance.increaseKillCount();
		NewGameManager.instance.IncreaseNumberOfBehemoths(-1);
		
		if(spawnOrbsClip)
		{
			MusicManager.instance.PlaySoundClip(spawnOrbsClip, spawnOrbsClipVolume);
		}
		
		// If the unit has been killed by a house spawn a special effect if one is attached
		if(killedByHouse)
		{
			float[] laneXPositions = {-1.45f, -1.05f, -0.65f, -0.25f, 0.15f, 0.55f, 0.95f};
			
			int random = Random.Range(0, attackEffect.Length);
			if(attackEffect[random] != null)
			{
				Instantiate(attackEffect[random], new Vector3(laneXPositions[lane], transform.position.y + 0.5f, transform.position.z - 0.25f), 
					Quaternion.identity);
			}
		}
		// But spawn the killed by player effect if one is attached
		else if(killEffect != null)
		{
			Instantiate(killEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.25f), 
				Quaternion.identity);
		}
		
		if(generateSpoils)
		{
			GenerateSpoils();
			
			if(AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && 
				Application.platform != RuntimePlatform.WindowsEditor)
			{
				AndroidAchievements.instance.RegisterAchievementIfNotComplete(FIRST_KILL, 0);
				
				// Achievement progress for the weapon that dealt the last hit
				if(weaponHitBy == (int)PlayerStatus.gunTypes.Musket)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(BEHEMOTH_MUSKET_1, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(BEHEMOTH_MUSKET_2, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(BEHEMOTH_MUSKET_3, 1);
				}
				else if(weaponHitBy == (int)PlayerStatus.gunTypes.Shotgun)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(BEHEMOTH_SHOTGUN_1, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(BEHEMOTH_SHOTGUN_2, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(BEHEMOTH_SHOTGUN_3, 1);
				}
				else if(weaponHitBy == (int)PlayerStatus.gunTypes.Raygun)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(BEHEMOTH_RAYGUN_1, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(BEHEMOTH_RAYGUN_2, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(BEHEMOTH_RAYGUN_3, 1);
				}
				
				// Kills on the last square: row 7, or row 6 within 0.25 of row 7's z
				if(currentRow == 7 || currentRow == 6 && transform.position.z <= (rowPositions[7] + 0.25)) 
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_10, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_100, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_1000, 1);
				}
			}
		}
		
		// Move it far from view to save rendering resources
		transform.localPosition = new Vector3(9999, 9999, -9999);
		
		// Set the hit points back to the original total
		hitPoints = startingHP;
		currentHPLevel = hitPointsPerLevel[hitPointsPerLevel.Length-1];
		
		// Reset to original materials if needed
		if(damagedMaterials.Length > 0)
		{
			SkinnedMeshRenderer meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
			meshRenderer.sharedMaterial = orignalMaterial;
		}
		
		// Free the unit's slot in the behemoth pool
		EnemyManager.instance.SetBehemothsAvaialable(index, true);
		
		// Set bools and variables ready for reuse when this unit is enabled again
		generateSpoils = true;
		killedByHouse = false;
		enemyInFront = null;
		enemyInFrontScript = null;
		behindBehemoth = false;
		speed = originalSpeed;
		preadvanceFlag = false;
		preadvanceCount = 0;
		spawned = false;
		colliderBox.enabled = true;
		playSpawn = true;
		endStunTime = 0;
		stunned = false;
		altSpawn = "SPAWN";
		mesh.enabled = false;
		willBeHit = false;
		listIndex = -1;
		weaponHitBy = -1;
		playingBlock = false;
		leftCollider.enabled = false;
		rightCollider.enabled = false;
		// Deactivate this unit game object
		gameObject.SetActive(false);
	}
}
