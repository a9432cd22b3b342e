namespace PuntoExe.Patterns.PXWorkWith.Helpers
{
	/// <summary>
	/// The standard events, by the name of their event node in the modes.
	/// </summary>
	public enum StandardEvent
	{
		Execution,
		Refresh,
		Load
	}
}
