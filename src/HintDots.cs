using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一步
/// </summary>
public class HintDots
{

    /// <summary>
    /// 指引点
    /// </summary>
    public List<Vector3> Dots;
    public HintDots()
    {
        // Starts empty so a step built with the default constructor can be filled in without a
        // null check.
        Dots = new List<Vector3>();
    }
}
