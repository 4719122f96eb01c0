// Daily gun types (1-based); the enum is cast, the class is compared with an int directly.
public enum gunType
{
	GunSnip = 1,
	rafal = 3
}

public static class GunType
{
	public const int FuYi = 3;
}
