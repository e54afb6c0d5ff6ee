using UnityEngine;

/// <summary>
/// 遊戲入口：第一次使用時建立跨場景存在的"App"物件，並保存各管理器
/// </summary>
public class App
{
    static GameObject m_App;

    static GameObject Instance
    {
        get
        {
            if (m_App == null)
            {
                m_App = new GameObject("App");
                Object.DontDestroyOnLoad(m_App);
                m_App.AddComponent<MgrAudio>();
                m_App.AddComponent<MgrTool>();
                m_App.AddComponent<MgrLevel>();
                m_App.AddComponent<MgrUnlock>();
            }
            return m_App;
        }
    }

    public static MgrAudio MgrAudio
    {
        get { return Instance.GetComponent<MgrAudio>(); }
    }

    public static MgrTool MgrTool
    {
        get { return Instance.GetComponent<MgrTool>(); }
    }

    public static MgrLevel MgrLevel
    {
        get { return Instance.GetComponent<MgrLevel>(); }
    }

    public static MgrUnlock MgrUnlock
    {
        get { return Instance.GetComponent<MgrUnlock>(); }
    }
}
