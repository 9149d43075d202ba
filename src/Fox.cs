/*
 * A Traveller tracked by the static FoxCount. Enabling raises the count, and both exits lower it
 * after spawning a pooled effect at the current cell. Reaching a goal also calls the board's
 * GoalHit.
 */
using UnityEngine;
using Core;
public class Fox : Traveller
{
	public static int FoxCount = 0;
	public static int FoxLimit = 6;
	public override void Awake()
	{
		base.Awake();
	}

	public override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	public override void OnEnable()
	{
		FoxCount++;
		base.OnEnable();
	}

	public override void Spikes()
	{
		ObjectPool.Instance.SpawnFromPool("Pop", new Vector3(this.CurrentGrid.x, 0, this.CurrentGrid.y), Vector3.zero);
		FoxCount--;
		base.Spikes();
	}

	public override void Goal()
	{
		ObjectPool.Instance.SpawnFromPool("GoalHit", new Vector3(this.CurrentGrid.x, 0, this.CurrentGrid.y), Vector3.zero);
		GameManager.Board.GoalHit();
		FoxCount--;
		base.Goal();
	}
}
