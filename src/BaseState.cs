/// <summary>
/// A state with no behaviour. Subclasses override the hooks they need. player and control are set
/// by StateControl.AddState.
/// </summary>
public class BaseState
{
   
    public StateType StateType;

    protected IStateObj player;
    protected StateControl control;
    public virtual void Init(IStateObj player, StateControl control)
    {
        this.player = player;
        this.control = control;
    }
    public virtual void OnEnter(object[] args = null)
    {
    }

    public virtual void OnUpdate(float deltaTime)
    {
    }
    public virtual void OnExit(object[] args = null)
    {
    }
}
