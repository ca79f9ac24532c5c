/// <summary>
/// A buff the unit carries: its table row and how much of it is left.
/// </summary>
public class Buff
{
    public BuffManager.buffData m_pBuffData;
    public int m_iConsumeValue;
    public float m_fNowConsumeValue;

    public Buff(BuffManager.buffData data)
    {
        m_pBuffData = data;
        m_iConsumeValue = data.m_iConsumeValue;
        m_fNowConsumeValue = data.m_iConsumeValue;
    }
}
