/// <summary>
/// Declared order sets the values: green 0, orange 1, red 2.
/// </summary>
public enum PieType
{
    green,
    orange,
    red
}
