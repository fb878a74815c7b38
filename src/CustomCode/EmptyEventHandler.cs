namespace CustomCode
{
	/// <summary>
	/// The handler of CustomResourcesManager's events.
	/// </summary>
	public delegate void EmptyEventHandler();
}
