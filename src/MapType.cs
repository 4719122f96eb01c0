// Mission mode; the hub saves (int) of it as "_typeIn" and reads 0..4 back in this order.
public enum MapType
{
	MainMap,
	MoneyMap,
	KillMap,
	SnipMap,
	DailyMap
}
