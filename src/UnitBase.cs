using UnityEngine;

/// <summary>
/// What every unit of the play scene has: its state.
/// </summary>
public class UnitBase : MonoBehaviour
{
    public enum UnitState
    {
        Move,
        Dead,
    }

    protected UnitState m_eUnitState;

    public UnitState GetUnitState()
    {
        return m_eUnitState;
    }
}
