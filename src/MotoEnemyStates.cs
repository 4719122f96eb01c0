// Values of the Animator "states" parameter (RideBikeEnemy uses the same numbers).
public enum MotoEnemyStates
{
	BornStay,
	Yawn,
	Patrol,
	Turn,
	ShootingStay,
	LookAround,
	SitAndStay,
	RunToBunker,
	StandOnBunker,
	SitInBunker,
	Shooting,
	KnofeStand,
	Knofe,
	PatrolSit,
	PatrolStand,
	End,
	FallDown,
	RunToBunkerMiao
}
