public class BaseEnemy
{
	// The kill types GameDataControl.addData counts; the numbers are EnumDeath's.
	public enum KillType
	{
		HEAD = 2,
		BOMB = 3,
		ESCAPE = 4
	}
}
