/// <summary>
/// The message boxes of WindownBoxView; each name is that of the child it shows.
/// </summary>
public enum WindowBoxType
{
    GroupBuyBox,
    GroupNewMine,
    GroupVideoCollect,
    GroupReset,
    GroupVideoUp,
}
