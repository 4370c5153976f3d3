public class PromoModule
{
	/// <summary>
	/// When true, ServiceUtils logs what it detects.
	/// </summary>
	public static bool debug = false;
}
