namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// Layout of the track and node rows in the track windows' grids.
	/// </summary>
	public static class GridTrackSettings
	{
		/// <summary>
		/// Local height of one row.
		/// </summary>
		public const float TrackScale = 1f;
	}
}
