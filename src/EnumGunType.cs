// 1-based gun types.
public enum EnumGunType
{
	pistol_Gun = 1,
	sigl_Gun = 3
}
