// Hit types as EnemyHealth.CastBlood switches on them.
public enum EnumDeath
{
	CastBlood,
	NormalDeath,
	KillHeadDeath,
	BombDeath,
	DestoryDeath,
	BombEnemyDeath,
	EnemyWithBombDeath
}
