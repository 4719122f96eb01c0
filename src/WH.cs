// Height and width of one guide mask piece.
public struct WH
{
	public float heigh;
	public float width;
}
