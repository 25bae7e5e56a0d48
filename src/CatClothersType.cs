/// <summary>
/// The cat's clothes; each name is also its shop icon under Sprites/SkinItem/Clothers.
/// </summary>
public enum CatClothersType
{
    Common = 0,
    Cloth_Shark,
    Cloth_Clown,
    Cloth_Pirate,
    Cloth_Magician,
    Cloth_Bro,
    Cloth_Hero,
    Cloth_Angel,
    Cloth_Bat,
    Cloth_Student,
    Close_Sword,
    Cloth_Butterfly
}
