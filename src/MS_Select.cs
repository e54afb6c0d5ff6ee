/*
 * Adds to the scene manager's Lock and Unlock: after the base behaviour runs, every floor in
 * m_GroundColor is greyed out or restored.
 */
using UnityEngine;

public class MS_Select : MgrScene
{
    /// <summary>
    /// 場景內每層地板的背景鎖掉特效
    /// </summary>
    public GroundColor[] m_GroundColor;

    public override void Lock()
    {
        base.Lock();
        for (int i = 0; i < m_GroundColor.Length; i++)
        {
            m_GroundColor[i].GroundLock();
        }
    }

    public override void Unlock()
    {
        base.Unlock();
        for (int i = 0; i < m_GroundColor.Length; i++)
        {
            m_GroundColor[i].GroundUnlock();
        }
    }
}
