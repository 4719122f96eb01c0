/// <summary>
/// Zombie soldier: moves, hides and fights as a normal enemy does.
/// </summary>
public class ZombieEnemy : NormalEnemy {
}
