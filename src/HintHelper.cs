using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 新手引导辅助类
/// 注意：该类需要单例，并且不能轻易释放，如果释放掉，就会不显示手指了
/// </summary>
public class HintHelper : Singleton<HintHelper>
{

    /// <summary>
    /// 手指绘制
    /// </summary>
    HintPainter hintPainter;
    public HintPainter HintPainter
    {
        get
        {
            // Created lazily on first access, so its SCENE_ENTER listener is only registered once
            // something asks for the painter.
            if(hintPainter==null)
            {
                hintPainter = new HintPainter();
            }
            
            return hintPainter;
        }
    }

    /// <summary>
    /// 是否存储计时模式
    /// </summary>
    public bool IsHintMode { get; set; }
    /// <summary>
    /// 是否是计时模式
    /// </summary>
    public bool IsTimeMode { get; set; }
    /// <summary>
    /// 是否是自动模式
    /// </summary>
    public bool IsAutoMode { get; set; }
    /// <summary>
    /// 虚拟用户
    /// </summary>
    public bool IsVirtualUser { get; set; }
    HintTimer hintTimer;

    /// <summary>
    /// 计时挂点
    /// </summary>
    /// <value>The hint timer.</value>
    public HintTimer HintTimer
    {
        get
        {
            if(hintTimer==null)
            {
                // Lazy creation as above; the timer's scene listener starts only with the first
                // access.
                hintTimer = new HintTimer();
            }
           
            return hintTimer;
        }
    }
}
