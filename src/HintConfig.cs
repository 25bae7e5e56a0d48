using System.Collections.Generic;

/// <summary>
/// A scene's recorded hint: the lines drawn, one a step, and the pause time of each step in
/// seconds. Saved as HintConfig/&lt;scene&gt;.json with LitJson.
/// </summary>
public class HintConfig
{
    public List<HintPoints> HintLines;
    public List<double> PauseTimes;
}
