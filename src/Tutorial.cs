/// <summary>
/// Shared static tutorial state string, null until set; READ is one of its values.
/// </summary>
public class Tutorial {
	public const string READ = "read";
	public static string State;
}
