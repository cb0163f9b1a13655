
/// <summary>
/// The store ids of the two characters, set by IAP once the store is ready.
/// </summary>
public class FingerPrintIntegrate {
	public static string PENGUIN_ID;
	public static string ROBOT_ID;
}
