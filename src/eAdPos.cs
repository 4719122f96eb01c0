// Ad placements.
public enum eAdPos
{
	/// <summary>
	/// Values run from energy = 0 up by one to getDaoju = 7.
	/// </summary>
	energy,
	timegift,
	lvUpVideo,
	freebuy,
	pause,
	achievement,
	trygun,
	getDaoju
}
