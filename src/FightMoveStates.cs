// How an enemy reacts once it has found the player.
public enum FightMoveStates
{
	LookAroundToSit,
	LookAroundToRun,
	Sit,
	Run,
	Shoot
}
