/// <summary>
/// Hooks FiniteStateMachine calls: Enter on switching in, Execute each Update, Exit on leaving.
/// </summary>
public abstract class FSMState<T>
{
    public abstract void Enter(T _entity);
    public abstract void Execute(T _entity, float _delta_time);
    public abstract void Exit(T _entity);
}
