using UnityEngine;

public class CommandUtil
{
    public static void ExcuteCommand(int id)
    {
        // Only 1 (ban) and 2 (allow) are known; other ids do nothing.
        if (id == 1)
        {
            new CommandBanMapOperating().Excute();
        }
        else if(id == 2)
        {
            new CommandAllowMapOperating().Excute();
        }
    }
}
