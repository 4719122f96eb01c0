// Starts at 1: the per-type counters are indexed by value - 1 and sized by ItemBombWithPerson.
public enum EnemyTypeEnum
{
	None,
	NormalEnemy,
	SnipeEnemy,
	TechnologyEnemy,
	MedicEnemy,
	ZombieEnemy,
	JunGuan,
	BombEnemy,
	Person,
	BombWithEnemy,
	HeavyEnemy,
	DogrobberEnemy,
	RideBikeEnemy,
	RideMotoEnemy,
	ItemBombWithPerson
}
