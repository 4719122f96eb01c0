namespace StageTableFields
{
	// Pay points A01..A29 as goods ids 0..28 (buySuccess).
	public enum eShopPoint
	{
		A02 = 1,
		A03 = 2,
		A13 = 12,
		A14 = 13,
		A15 = 14,
		A21 = 20,
		A22 = 21,
		A23 = 22,
		A25 = 24,
		A26 = 25,
		A28 = 27,
		A29 = 28
	}
}
