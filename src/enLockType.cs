// Slots of the lock string (getLockInfo/setLockInfo).
public enum enLockType
{
	NOVICE_GIFT = 1,
	BASIC_SERVICE,
	MONEY_TASK_UNLOCK,
	SNIPER_TASK_UNLOCK
}
