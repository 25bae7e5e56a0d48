/*
 * Data holder for a collect result: box type, catid, result and two flags.
 */
using LitJson;

public class CollectInfo
{
    public Box_CollectType boxType;
    public int catid;
    public int result;
    public bool isFrist;
    public bool isRepetition;
}
