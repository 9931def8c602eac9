	/// <summary>
	/// Declares a class with no members, so it has no behavior of its own.
	/// </summary>
	public class AutoPlacementTool
	{
	}
