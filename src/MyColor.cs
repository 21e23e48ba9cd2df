/// <summary>
/// Six colors, numbered by declaration order from Brown as 0 to Yellow as 5.
/// </summary>
public enum MyColor {
	Brown,
	Blue,
	Red,
	Gray,
	Green,
	Yellow
}
