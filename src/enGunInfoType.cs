// Gun category; slot index = value - 1.
public enum enGunInfoType
{
	Gun_Type_1 = 1,
	Gun_Type_2,
	Gun_Type_3,
	Gun_Max
}
