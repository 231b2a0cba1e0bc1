/// <summary>
/// Rarity of a role card or a box, from the commonest up.
/// </summary>
public enum GradeType
{
    Normal = 1,
    Rare = 2,
    Epic = 3,
    Legend = 4,
}
