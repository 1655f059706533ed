/// <summary>
/// An empty class that declares no members and holds no data.
/// </summary>
public class Profile {
}
