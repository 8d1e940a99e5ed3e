using UnityEngine;

public abstract class BuffBase
{
    protected Unit belongUnit;
    public BuffData buffData;
    protected float buffTimeCounter;
    private bool isStarted;
    //是否已结束
    public bool IsEnd { get; protected set; }

    public abstract void BuffStart();

    public abstract void BuffAction();

    public BuffBase(Unit u, BuffData _buffData)
    {
        belongUnit = u;
        buffData = _buffData;
        buffTimeCounter = 0;
    }

    /// <summary>
    /// BuffStart runs once, on the first update. A buffTime of -1 makes the
    /// buff run until BuffEnd is called from outside.
    /// </summary>
    public void BuffUpdate()
    {
        if (IsEnd)
            return;
        if (!isStarted)
        {
            isStarted = true;
            BuffStart();
        }
        buffTimeCounter += Time.deltaTime;
        // Expiry is checked after the increment, so BuffAction never runs on a frame where time
        // has run out.
        if (buffTimeCounter < buffData.buffTime || buffData.buffTime == -1)
            BuffAction();
        else
            BuffEnd();
    }

    /// <summary>
    /// Overrides must call base first so that IsEnd is set. That makes a repeated BuffEnd from
    /// BuffUpdate impossible.
    /// </summary>
    public virtual void BuffEnd()
    {
        IsEnd = true;
        if (belongUnit != null && belongUnit.buffSystem != null)
		{
            belongUnit.buffSystem.Remove(this);
		}
    }
}
