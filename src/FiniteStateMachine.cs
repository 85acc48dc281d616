/// <summary>
/// Drives one owner through FSMState objects: Update forwards to the current state's Execute, and
/// ChangeState runs the old state's Exit before the new state's Enter. Configure must run first,
/// because ChangeState returns false while Owner is null.
/// </summary>
public class FiniteStateMachine<T>
{
    private T Owner;
    private FSMState<T> CurrentState;
    private FSMState<T> PreviousState;

    public FiniteStateMachine() { }

    //=================================================
    // Method
    //=================================================

    // 초기화 시켜줌
    public void Awake()
    {
        // Clears both states but keeps Owner, and calls no Exit on the state being dropped.
        CurrentState = null;
        PreviousState = null;
    }

    //초기 스테이트 설정
    public void Configure(T owner, FSMState<T> InitialState)
    {
        Owner = owner;
        ChangeState(InitialState);
    }

    //Monobeha에서 업데이트 시켜줄 함수
    public void Update(float _delta_time)
    {
        if (Owner != null && CurrentState != null)
        {
            CurrentState.Execute(Owner, _delta_time);
        }
    }

    // Enter, State변경, Exit
    public bool ChangeState(FSMState<T> NewState)
    {
        if (Owner == null)
        {
            return false;
        }

        // Saved before the switch, so calling RevertToPreviousState twice toggles between the last
        // two states.
        PreviousState = CurrentState;

        if (CurrentState != null)
        {
            CurrentState.Exit(Owner);
        }

        CurrentState = NewState;

        if (CurrentState != null)
        {
            CurrentState.Enter(Owner);
        }

        return true;
    }

    // 이전 스테이트로 돌아가기
    public void RevertToPreviousState()
    {
        if(PreviousState != null)
        {
            ChangeState(PreviousState);
        }
    }
}
