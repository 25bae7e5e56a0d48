/*
 * Holds one character's outfit as part names and rotation angles. The constructor fills the part
 * names directly. SetValue instead picks a Hat and a Cloth subclass from their type names and
 * copies their back, neck, glasses, hat and nose parts and angles into the fields. This overwrites
 * those five slots, while the mouth and shame shade names keep whatever the constructor set.
 */
using JetBrains.Annotations;
using UnityEngine;

public class DressUp
{
    /// <summary>
    /// Part names start as empty strings, and the constructor overwrites all nine.
    /// </summary>
    public string _BackType = "";
    public string _ClothType = "";
    public string _EyeType = "";
    public string _HatType = "";
    public string _MouthType = "";
    public string _NeckType = "";
    public string _NoseType = "";
    public string _ShameShadeInsideType = "";
    public string _ShameShaderOutSideType = "";
       
    /// <summary>
    /// These starting angles stay until SetValue copies in the chosen items' own values.
    /// </summary>
    public float BackRotate = -174.361f;
    public float NeckRotate = -149.23f;
    public float HatRotate = -168f;
    public float GalssesRotate = -195.071f;
    public float NoseRotate = -180f;
    /// <summary>
    /// Every argument defaults to an empty string, so new DressUp() leaves all nine part names
    /// empty.
    /// </summary>
    public DressUp(string _skinGroup = "", string _backType = "", string clothType = "", string _eyeType = "", string _hatType = "", string _mouthType = "", string _neckType = "", string _noseType = "", string _shameShadeInsideType = "", string _shameShadeOutSideShade = "")
    {
        _BackType = _backType;
        _ClothType = clothType;
        _EyeType = _eyeType;
        _HatType = _hatType;
        _MouthType = _mouthType;
        _NeckType = _neckType;
        _NoseType = _noseType;
        _ShameShadeInsideType = _shameShadeInsideType;
        _ShameShaderOutSideType = _shameShadeOutSideShade;
    }

    public void SetValue(string Hat, string Cloth) {

        // The base Hat and Cloth instances are the fallback, so a name that matches no case,
        // including null, keeps them.
        Hat hat = new Hat();
        Cloth cloth = new Cloth();

        // Matching is exact and case sensitive, so "Hat_Bird" would not hit the "Hat_bird" case.
        switch (Hat)
        {
            case "Hat_Banana":
                hat = new Hat_Banana();
                break;
            case "Hat_Clown":
                hat = new Hat_Clown();
                break;
            case "Hat_Pirate":
                hat = new Hat_Pirate();
                break;
            case "Hat_Magician":
                hat = new Hat_Magician();
                break;
            case "Hat_Bro":
                hat = new Hat_Bro();
                break;
            case "Hat_Hero":
                hat = new Hat_Hero();
                break;
            case "Hat_Angel":
                hat = new Hat_Angel();
                break;
            case "Hat_Bat":
                hat = new Hat_Bat();
                break;
            case "Hat_Student":
                hat = new Hat_Student();
                break;
            case "Hat_bird":
                hat = new Hat_bird();
                break;
            case "Hat_Christmas":
                hat = new Hat_Christmas();
                break;
            case "Hat_Cook":
                hat = new Hat_Cook();
                break;
            case "Hat_Hat1":
                hat = new Hat_Hat1();
                break;
            case "Hat_Hat2":
                hat = new Hat_Hat2();
                break;
            case "Hat_Hat3":
                hat = new Hat_Hat3();
                break;
            case "Hat_OuterSpace":
                hat = new Hat_OuterSpace();
                break;


        }

        // The cloth is chosen independently of the hat, so any hat can pair with any cloth.
        switch (Cloth)
        {
            case "Cloth_Shark":
                cloth = new Cloth_Shark();
                break;
            case "Cloth_Clown":
                cloth = new Cloth_Clown();
                break;
            case "Cloth_Pirate":
                cloth = new Cloth_Pirate();
                break;
            case "Cloth_Magician":
                cloth = new Cloth_Magician();
                break;
            case "Cloth_Bro":
                cloth = new Cloth_Bro();
                break;
            case "Cloth_Hero":
                cloth = new Cloth_Hero();
                break;
            case "Cloth_Angel":
                cloth = new Cloth_Angel();
                break;
            case "Cloth_Bat":
                cloth = new Cloth_Bat();
                break;
            case "Cloth_Student":
                cloth = new Cloth_Student();
                break;
            // This case uses the Close_ spelling in both the string and the class name.
            case "Close_Sword":
                cloth = new Close_Sword();
                break;
            case "Cloth_Butterfly":
                cloth = new Cloth_Butterfly();
                break;
            
        }

        // Back and neck come from the cloth, while glasses, hat and nose come from the hat.
        _BackType = cloth.BackDressUp;
        _NeckType = cloth.NeckDressUp;
        _EyeType = hat.GalssesDressUp;
        _HatType = hat.HatDressUp;
        _NoseType = hat.NoseDressUp;

        // Angles come from the same chosen objects, e.g. passing "Hat_Pirate" replaces the -168
        // default HatRotate with Hat_Pirate's value.
        BackRotate = cloth.BackRotate;
        NeckRotate = cloth.NeckRotate;
        HatRotate = hat.HatRotate;
        GalssesRotate = hat.GalssesRotate;
        NoseRotate = hat.NoseRotate;
           
    }
}
