using UnityEngine;

public class SkillPartConditionBase {
	public SkillPartConditionBase (params object[] param) {
	}

	public virtual bool CheckCondition () {
		return true;
	}

	public virtual void OnUpdate () { }
}

/// <summary>
/// Condition that becomes true once the given time has run down.
/// </summary>
public class SkillPartCondition_Time : SkillPartConditionBase {
	public Unit BelongU = null;
	private float tarTime = 0;
	private bool _ignoreDead;
	/// <summary>
	/// When the unit is dead the countdown pauses unless ignoreDead is set.
	/// </summary>
	public SkillPartCondition_Time (float time, Unit _belongU = null, bool ignoreDead = false) : base (new[] { (object)time, _belongU }) {
		BelongU = _belongU;
		tarTime = time;
		_ignoreDead = ignoreDead;
	}

	public override bool CheckCondition () {
		return tarTime <= 0;
	}

	public override void OnUpdate () {
		if (tarTime > 0) {
			if (BelongU != null)
            {
				if (_ignoreDead || !BelongU.Dead)
					tarTime -= BelongU.UnitDeltaTime;
            }
			else
            {
				// With no owning unit, the countdown uses global frame time.
				tarTime -= UnityEngine.Time.deltaTime;
            }
		}
	}
}
