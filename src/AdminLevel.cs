/// <summary>
/// A manager's level; hiring draws the levels 3:2:1 (Actor.AddAdministrators).
/// </summary>
public enum AdminLevel
{
    Implement = 0,
    Primary = 1,
    Senior = 2,
}
