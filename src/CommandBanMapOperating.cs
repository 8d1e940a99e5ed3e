using UnityEngine;

public class CommandBanMapOperating : BaseCommand
{
    public override void Excute()
    {
        base.Excute();
        // The map stays locked until command 2 runs.
        GameControl.Instance.BanMapOperating = true;
    }
}
