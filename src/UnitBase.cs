using UnityEngine;

/// <summary>
/// What every unit of the play scene has: its state.
/// </summary>
public class UnitBase : MonoBehaviour
{
    public enum UnitState
    {
        Idle,
        Move,
        Attack,
        Dead,
    }

    protected UnitState m_eUnitState = UnitState.Idle;

    public UnitState GetUnitState()
    {
        return m_eUnitState;
    }

    protected void SetUnitState(UnitState state)
    {
        m_eUnitState = state;
    }
}
