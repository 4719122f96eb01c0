// The seven upgrade parts in save order (attr1..attr7); Number means none.
public enum EnumUpdateAttribute
{
	Ammo,
	Barrel,
	Muzzle,
	Stock,
	Sights,
	Clip,
	Thermal,
	Attribute_Max,
	Number
}
