namespace StageTableFields
{
	// Gift pack ids (1-based).
	public enum eBuyLibao
	{
		A5 = 5,
		A6,
		A7,
		A8,
		A9,
		A10,
		A11
	}
}
