/// <summary>
/// A point as LitJson saves it (it does not read Vector3).
/// </summary>
public class MyVector
{
    public float x;
    public float y;
    public float z;

    public MyVector()
    {
    }

    public MyVector(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}
