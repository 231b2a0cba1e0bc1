/// <summary>
/// The kind of build the resources are loaded for.
/// </summary>
public enum VersionType
{
    DEBUG,
}
