/// <summary>
/// Records one attack's outcome between a hitter and a target athlete: result category, hit flag,
/// timing and damage. The derived flags combine `hit` with `result`, so a counter counts as success
/// even without a hit.
/// </summary>
public class NewAttackResult
{
	public bool success
	{
		get
		{
			return this.hit || this.result == NewAttackResult.eResult.COUNTER;
		}
	}

	public bool blocked
	{
		get
		{
			// A guard that still hit is not blocked, and it counts as a success instead.
			return !this.hit && NewAttackResult.eResult.GUARD == this.result;
		}
	}

	public bool miss
	{
		get
		{
			return this.result == NewAttackResult.eResult.MISS;
		}
	}

	public bool counter
	{
		get
		{
			return this.result == NewAttackResult.eResult.COUNTER;
		}
	}

	public bool down
	{
		get
		{
			// Read from the target each time it is accessed, so it reflects the target's current
			// state.
			return this.target.down;
		}
	}

	public AttackAttribute attack;

	public NewAttackResult.eResult result;

	public float hitTime;

	public Athlete hitter;

	public Athlete target;

	public bool hit;

	public bool combo;

	public GameManager.DamageType damageType;

	public float damageDP;

	public float damageHP;

	public enum eResult
	{
		MISS,
		HIT,
		COUNTER,
		GUARD,
		DAMAGE2,
		/// <summary>
		/// Its value, 5, equals the number of members before it.
		/// </summary>
		NUM_RESULT
	}
}
