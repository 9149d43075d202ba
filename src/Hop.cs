/*
 * A Traveller counted in HopCount that pops, as on spikes, when it touches a Fox-tagged collider,
 * and asks the board to remove a hop when it reaches a goal.
 */
using UnityEngine;
using Core;
public class Hop : Traveller
{
	public static int HopCount = 0;
	public static int HopLimit = 100;
	public override void Awake()
	{
		base.Awake();
	}

	public override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	private void OnTriggerEnter(Collider other) {
		if(other.tag.Equals("Fox"))
		{
			Spikes();
		}
	}

	public override void Spikes()
	{
		HopCount--;
		ObjectPool.Instance.SpawnFromPool("Pop", new Vector3(this.CurrentGrid.x, 0, this.CurrentGrid.y), Vector3.zero);
		GameManager.Board.HopHit();
		base.Spikes();
	}

	/// <summary>
	/// RemoveHop's result picks the feedback: true spawns the score effect and plays the goal
	/// sound, while false spawns the hit effect.
	/// </summary>
	public override void Goal()
	{
		if(GameManager.Board.RemoveHop())
		{
			ObjectPool.Instance.SpawnFromPool("GoalScore", new Vector3(this.CurrentGrid.x, 0, this.CurrentGrid.y), Vector3.zero);
			AudioManager.Instance.PlaySFX(SFX.Goal);
		}
		else
		{
			ObjectPool.Instance.SpawnFromPool("GoalHit", new Vector3(this.CurrentGrid.x, 0, this.CurrentGrid.y), Vector3.zero);
		}

		HopCount--;
		base.Goal();
	}

	public override void OnEnable()
	{
		HopCount++;
		base.OnEnable();
	}
}
