/*
 * Base for grid-walking pieces that move along one axis and react to the board cell they are on.
 * During Play or Concluded state in Test or Play mode, each FixedUpdate rounds the position to a
 * cell. Near that cell's centre it applies the cell's item, and if the cell ahead is a wall it
 * picks a new heading. Off-board cells read as walls, and ClampAxis re-pins the cross axis on
 * turns.
 */
using UnityEngine;
using Core;
public abstract class Traveller : MonoBehaviour
{
	public GameObject Model;
	public Direction Direction;
	public Vector3Int Origin;
	public float Speed;
	public float DistanceThreshold;
	public Vector2Int CurrentGrid;
	public bool Trapped = false;


	/// <summary>
	/// Origin truncates the position, so a piece spawned at x = 2.9 heading North is moved to x = 2
	/// on its first step.
	/// </summary>
	public virtual void OnEnable()
	{
		// Each step moves about Speed (see GetSpeed), so the 0.05 margin lets at least one step
		// fall within range of each cell centre passed.
		DistanceThreshold = Speed + 0.05f;
		Origin.x = (int)transform.position.x;
		Origin.z = (int)transform.position.z;
		TurnModel();

	}

	public void ChangeSpeed(float speed)
	{
		Speed = speed;
		DistanceThreshold = Speed + 0.05f;
	}
	public virtual void Awake()
	{
	}

	/// <summary>
	/// Uses the GameObject's tag as the pool key, so it must match the pool the object was spawned
	/// from.
	/// </summary>
	private void DeSpawn()
	{
		ObjectPool.Instance.EnqueueAndRemoveSpawns(tag, gameObject);
		gameObject.SetActive(false);
	}

	public virtual void Spikes()
	{
		if(GameManager.GameState != GameState.Concluded)
		{
			AudioManager.Instance.PlaySFX(SFX.Pop);
		}
		DeSpawn();
	}

	public virtual void Goal()
	{
		DeSpawn();
	}

	/// <summary>
	/// At a 0.02 s fixed step the factor is 1, so Speed 0.1 moves 0.1 units per step; a 0.01 s step
	/// halves each move and keeps the speed per second.
	/// </summary>
	public float GetSpeed()
	{
		return Speed * 50f * Time.fixedDeltaTime;
	}

	/// <summary>
	/// Snapping the other axis to Origin on every step stops drift from building up along a
	/// straight run.
	/// </summary>
	public void UpdatePosition(ref Vector3 pos)
	{
		switch (Direction)
		{
			case Direction.North:
				pos.z += GetSpeed();
				pos.x = Origin.x;
				break;
			case Direction.East:
				pos.z = Origin.z;
				pos.x += GetSpeed();
				break;
			case Direction.South:
				pos.z += -GetSpeed();
				pos.x = Origin.x;
				break;
			case Direction.West:
				pos.z = Origin.z;
				pos.x += -GetSpeed();
				break;
		}
	}

	/// <summary>
	/// Structure is indexed [x, z], with grid y standing for world z; any cell outside its bounds
	/// counts as a wall.
	/// </summary>
	public Item GetBlockInDirection(Vector2Int currentGrid, Direction direction)
	{
		int x = currentGrid.x;
		int z = currentGrid.y;
		switch (direction)
		{
			case Direction.North:
				z++;
				break;
			case Direction.East:
				x++;
				break;
			case Direction.South:
				z--;
				break;
			case Direction.West:
				x--;
				break;
		}

		if (x >= GameManager.Board.Structure.GetLength(0))
		{
			return Item.Wall;
		}

		if (z >= GameManager.Board.Structure.GetLength(1))
		{
			return Item.Wall;
		}

		if (z < 0)
		{
			return Item.Wall;
		}

		if (x < 0)
		{
			return Item.Wall;
		}

		return (Item)GameManager.Board.Structure[x, z];
	}

	public virtual void FixedUpdate()
	{
		if (!(GameManager.GameState == GameState.Play || GameManager.GameState == GameState.Concluded))
		{
			return;
		}

		if (!(GameManager.BoardMode == BoardMode.Test || GameManager.BoardMode == BoardMode.Play))
		{
			return;
		}

		// Only CollisionDetected sets this, and a trapped piece skips this step's move and tries
		// again on the next step.
		Trapped = false;

		Vector3 pos = transform.position;
		UpdateCurrentGrid(pos);
		// With Speed 0.1, a piece at z = 3.08 rounds to cell 3, its distance 0.08 is below 0.15,
		// and cell 3's item is applied.
		float distance = Vector2.Distance(CurrentGrid, new Vector2(pos.x, pos.z));
		if (distance < DistanceThreshold)
		{
            Item block = GetBlockFromGrid(this.CurrentGrid);

            BlockActions(pos, block);

            Item forwardBlock = GetBlockInDirection(this.CurrentGrid, Direction);
			if (forwardBlock == Item.Wall)
			{
				Trapped = CollisionDetected(pos);
			}
		}
		if(!Trapped)
		{
			UpdatePosition(ref pos);
			transform.position = pos;
		}
	}

    /// <summary>
    /// Goal and Spikes are overridable and end by returning the piece to the pool.
    /// </summary>
    public void BlockActions(Vector3 pos, Item block)
    {
		if (block == Item.Empty)
        {
			// don't do anything, no block in the grid
			return;
        }
		if (block >= Item.ArrowNorth && block <= Item.ArrowWest)
		{
			ChangeDirection((Direction)block);
		}
		else if (block >= Item.GoalNorth && block <= Item.GoalWest)
		{
			Goal();
		}
		else if (block >= Item.HoleNorth && block <= Item.HoleWest)
		{
			Spikes();
		}
    }

	public void UpdateCurrentGrid(Vector3 pos)
	{
		this.CurrentGrid.x = Mathf.RoundToInt(pos.x);
		this.CurrentGrid.y = Mathf.RoundToInt(pos.z);
	}

	/// <summary>
	/// Picks the next whole cell ahead, rounding up toward North or East and down toward South or
	/// West, and truncates the cross axis.
	/// </summary>
	public void GetNextGrid(Vector3 pos, Direction direction)
	{
		switch (direction)
		{
			case Direction.North:
				this.CurrentGrid.x = (int)pos.x;
				this.CurrentGrid.y = Mathf.CeilToInt(pos.z);
				break;
			case Direction.East:
				this.CurrentGrid.y = (int)pos.z;
				this.CurrentGrid.x = Mathf.CeilToInt(pos.x);
				break;
			case Direction.South:
				this.CurrentGrid.x = (int)pos.x;
				this.CurrentGrid.y = Mathf.FloorToInt(pos.z);
				break;
			case Direction.West:
				this.CurrentGrid.y = (int)pos.z;
				this.CurrentGrid.x = Mathf.FloorToInt(pos.x);
				break;
		}
	}

	public Item GetBlockFromGrid(Vector2Int GridCoord)
	{
		if (GridCoord.x >= GameManager.Board.Structure.GetLength(0))
		{
			return Item.Wall;
		}

		if (GridCoord.y >= GameManager.Board.Structure.GetLength(1))
		{
			return Item.Wall;
		}

		if (GridCoord.y < 0)
		{
			return Item.Wall;
		}

		if (GridCoord.x < 0)
		{
			return Item.Wall;
		}

		return (Item)GameManager.Board.Structure[GridCoord.x, GridCoord.y];
	}

	private void ClampAxis()
	{
		switch (Direction)
		{
			case Direction.North:
				Origin.x = CurrentGrid.x;
				break;
			case Direction.East:
				Origin.z = CurrentGrid.y;
				break;
			case Direction.South:
				Origin.x = CurrentGrid.x;
				break;
			case Direction.West:
				Origin.z = CurrentGrid.y;
				break;
		}
	}

	public void ForceDirection(Direction direction)
	{
		this.Direction = direction;
		TurnModel();
	}

	public void ChangeDirection(Direction nextdirection)
	{
		this.Direction = nextdirection;
		ClampAxis();
		TurnModel();
	}

	public void TurnModel()
	{
		switch (this.Direction)
		{
			case Direction.North:
				this.Model.transform.eulerAngles = new Vector3(0, 0, 0);
				break;
			case Direction.East:
				this.Model.transform.eulerAngles = new Vector3(0, 90 * 1, 0);
				break;
			case Direction.South:
				this.Model.transform.eulerAngles = new Vector3(0, 90 * 2, 0);
				break;
			case Direction.West:
				this.Model.transform.eulerAngles = new Vector3(0, 90 * 3, 0);
				break;
		}
	}

	public void SetDirection(Direction direction)
	{
		ForceDirection(direction);
	}

	/// <summary>
	/// Treats Direction as four values cycling modulo 4 and tries +1, then +3, then +2, taking the
	/// first heading whose neighbour is not a wall. If all three are walls, it still turns by +1
	/// and returns true, which holds the piece in place for this step.
	/// </summary>
	public bool CollisionDetected(Vector3 pos)
	{
		bool trapped = false;
		if (GetBlockInDirection(CurrentGrid, (Direction)(((int)Direction + 1) % 4)) != Item.Wall)
		{
			Direction = Direction + 1;
		}
		else if (GetBlockInDirection(CurrentGrid, (Direction)(((int)Direction + 3) % 4)) != Item.Wall)
		{
			Direction = Direction + 3;
		}
		else if (GetBlockInDirection(CurrentGrid, (Direction)(((int)Direction + 2) % 4)) != Item.Wall)
		{
			Direction = Direction + 2;
		}
		else
		{
			Direction = Direction + 1;
			trapped = true;
		}
		Direction = (Direction)((int)Direction % 4);

		ClampAxis();
		TurnModel();
		return trapped;
	}
}
