// Achievements are saved as achType_1..achType_50.
public enum EnumAchievement
{
	Achievement_enMax = 50
}
