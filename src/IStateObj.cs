/// <summary>
/// Marks an object driven by a StateControl; the states cast it back to its own type.
/// </summary>
public interface IStateObj
{
}
