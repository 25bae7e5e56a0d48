/// <summary>
/// Trail styles of the drawing line.
/// </summary>
public enum TraceType
{
    Common = 0,
    Trace_Rainbow
}
