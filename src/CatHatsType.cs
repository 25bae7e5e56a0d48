/// <summary>
/// The cat's hats; each name is also its shop icon under Sprites/SkinItem/Hats.
/// </summary>
public enum CatHatsType
{
    Common = 0,
    Hat_Banana,
    Hat_Clown,
    Hat_Pirate,
    Hat_Magician,
    Hat_Bro,
    Hat_Hero,
    Hat_Angel,
    Hat_Bat,
    Hat_Student,
    Hat_bird,
    Hat_Christmas,
    Hat_Cook,
    Hat_Hat1,
    Hat_Hat2,
    Hat_Hat3,
    Hat_OuterSpace
}
