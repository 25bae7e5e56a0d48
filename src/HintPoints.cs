using System.Collections.Generic;

/// <summary>
/// The points of one hint line.
/// </summary>
public class HintPoints
{
    public List<MyVector> Points;
}
