// Equip slots: 1 main, 2 other.
public enum GunEquipPos
{
	GUN_MAIN = 1,
	GUN_ASSIST
}
