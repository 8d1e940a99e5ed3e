using UnityEngine;

/// <summary>
/// Subclasses override Excute to do a single action.
/// </summary>
public class BaseCommand
{
    public virtual void Excute()
    {
    }
}
