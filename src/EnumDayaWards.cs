// Award ids in the "id-num" strings that GiveReward reads.
public enum EnumDayaWards
{
	DayaWards_Bomb = 0,
	DayaWards_AP = 1,
	DayaWards_Slow = 2,
	DayaWards_TargetFind = 3,
	DayaWards_Coin = 5,
	DayaWards_Money = 6,
	DayaWards_LiBao = 9,
	DayaWards_Gun = 10
}
