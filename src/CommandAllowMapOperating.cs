using UnityEngine;

public class CommandAllowMapOperating : BaseCommand
{
    public override void Excute()
    {
        base.Excute();
        // This lifts the map lock that command 1 sets.
        GameControl.Instance.BanMapOperating = false;
    }
}
