/// <summary>
/// Guide ids that the main screen starts and closes by name.
/// </summary>
public enum GuideEnum
{
    Miner = 1,
    Shop = 7,
    OpenDouble = 8,
    Alliance = 9,
    OpenOther = 10,
    OpenBox = 11,
}
