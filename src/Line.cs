/// <summary>
/// One line of a Text's vertex stream: its characters take six stream vertices each (two
/// triangles), from StartVertexIndex to EndVertexIndex.
/// </summary>
public class Line
{
    public int StartVertexIndex { get; private set; }
    public int EndVertexIndex { get; private set; }

    public Line(int startVertexIndex, int length)
    {
        StartVertexIndex = startVertexIndex;
        EndVertexIndex = startVertexIndex + length * 6 - 1;
    }
}
