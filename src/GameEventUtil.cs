public class GameEventUtil
{
    
    public static BaseGameEvent CreateGameEvent(int id , GameEventManager manager)
    {
        BaseGameEvent e = null;
        GameEventConfigData data = BaseRefDataSingleton<RefGameEventConfigList, GameEventConfigData>.Instance.Get(id);
        // The enum name of GameEventType must equal a class name deriving from BaseGameEvent;
        // GetType returns null for an unknown name and CreateInstance then throws, so the null
        // check below never catches that case.
        e = (BaseGameEvent)System.Activator.CreateInstance(System.Type.GetType(((GameEventType)data.GameEventType).ToString()));
        if (e != null)
        {
            e.OnInit(data , manager);
        }
        return e;
    }

    /// <summary>
    /// Same as the id overload but skips the config lookup.
    /// </summary>
    public static BaseGameEvent CreateGameEvent(GameEventConfigData data, GameEventManager manager)
    {
        BaseGameEvent e = null;
        e = (BaseGameEvent)System.Activator.CreateInstance(System.Type.GetType(((GameEventType)data.GameEventType).ToString()));
        if (e != null)
        {
            e.OnInit(data, manager);
        }
        return e;
    }
}
