/// <summary>
/// A manager's or a role card's skill.
/// </summary>
public enum SkillType
{
    MoveSpeed = 0,
    WorkSpeed = 1,
    LevelUpCost = 2,
    WorkerAbility = 3,
}
