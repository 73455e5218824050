
/// <summary>
/// Exposes an id and two UpdateShow overloads, one taking a count, the other a second string.
/// </summary>
public interface IUpdateShow
{
    string GetId { get; }

    void UpdateShow(string type, string value, int count);

    void UpdateShow(string type, string value1, string value2);
}
