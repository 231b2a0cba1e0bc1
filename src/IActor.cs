/// <summary>
/// A worker kind of a mine (shafts, elevator, warehouse).
/// </summary>
public interface IActor
{
}
