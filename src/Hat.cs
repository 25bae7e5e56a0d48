/// <summary>
/// 手旋转 -168,
///眼睛 -195.071
///鼻子 -180
/// </summary>
public class Hat
{
    /// <summary>
    /// Dress-up name for the hat piece, set in each subclass constructor; Hat_Bro and Hat_Student
    /// leave it empty.
    /// </summary>
    public string HatDressUp;
    /// <summary>
    /// Dress-up name for the glasses piece; only Hat_Bro, Hat_Pirate and Hat_Student give it a
    /// value.
    /// </summary>
    public string GalssesDressUp;
    /// <summary>
    /// Dress-up name for the nose piece; only Hat_Clown gives it a value.
    /// </summary>
    public string NoseDressUp;

    /// <summary>
    /// Every subclass shares these three rotations, since no constructor here assigns them; a new
    /// outfit that needs other angles must set them itself.
    /// </summary>
    public float HatRotate = -168;
    public float GalssesRotate = -195.071f;
    public float NoseRotate = -180;
}

/// <summary>
/// Each subclass is one outfit that only fills the three dress-up names; pieces it does not wear
/// stay empty.
/// </summary>
public class Hat_Angel : Hat
{
    public Hat_Angel()
    {
        HatDressUp = "Hat_Angel";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
public class Hat_Banana  : Hat
{
    public Hat_Banana()
    {
        HatDressUp = "Hat_Banana_Hat";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
public class Hat_Bat : Hat
{
    public Hat_Bat()
    {
        HatDressUp = "Hat_Bat";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
public class Hat_bird : Hat
{
    public Hat_bird()
    {
        HatDressUp = "Hat_bird";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
/// <summary>
/// Hat_Bro puts its own name in the glasses slot rather than the hat slot, leaving hat and nose
/// empty.
/// </summary>
public class Hat_Bro : Hat
{
    public Hat_Bro()
    {
        HatDressUp = "";
        GalssesDressUp = "Hat_Bro";
        NoseDressUp = "";
    }
}
public class Hat_Christmas : Hat
{
    public Hat_Christmas()
    {
        HatDressUp = "Hat_Christmas";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
/// <summary>
/// Hat_Clown is the only outfit that fills the nose slot alongside its hat.
/// </summary>
public class Hat_Clown : Hat
{
    public Hat_Clown()
    {
        HatDressUp = "Hat_Clown_Hat";
        GalssesDressUp = string.Empty;
        NoseDressUp = "Hat_Clown_Nose";
    }
}
public class Hat_Cook : Hat
{
    public Hat_Cook()
    {
        HatDressUp = "Hat_Cook";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
public class Hat_Hat1 : Hat
{
    public Hat_Hat1()
    {
        HatDressUp = "Hat_Hat1";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
public class Hat_Hat2 : Hat
{
    public Hat_Hat2()
    {
        HatDressUp = "Hat_Hat2";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
public class Hat_Hat3 : Hat
{
    public Hat_Hat3()
    {
        HatDressUp = "Hat_Hat3";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
public class Hat_Hero : Hat
{
    public Hat_Hero()
    {
        HatDressUp = "Hat_Hero";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
public class Hat_Magician :Hat
{
    public Hat_Magician()
    {
        HatDressUp = "Hat_Magician";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
public class Hat_OuterSpace :Hat
{
    public Hat_OuterSpace()
    {
        HatDressUp = "Hat_OuterSpace";
        GalssesDressUp = string.Empty;
        NoseDressUp = string.Empty;
    }
}
/// <summary>
/// Hat_Pirate pairs a hat with an eye piece in the glasses slot.
/// </summary>
public class Hat_Pirate : Hat
{
    public Hat_Pirate()
    {
        HatDressUp = "Hat_Pirate_Hat";
        GalssesDressUp = "Hat_Pirate_EyeGlasses";
        NoseDressUp = string.Empty;
    }
}
/// <summary>
/// Like Hat_Bro, Hat_Student uses only the glasses slot.
/// </summary>
public class Hat_Student : Hat
{
    public Hat_Student()
    {
        HatDressUp = "";
        GalssesDressUp = "Hat_Student";
        NoseDressUp = "";
    }
}
