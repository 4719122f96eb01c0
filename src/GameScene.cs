// The screen the player is on; the guides watch it.
public enum GameScene
{
	GameScene,
	ChoseMapScene,
	GameShootScene,
	GameAimScene,
	GamePauseScene,
	GameShowPersonScene,
	KillTaskScene,
	UpdateGunScene,
	AchievementScene,
	ShopScene,
	BuyGunScene,
	DailyGunShowScene,
	SnipTaskScene,
	KillTaskAwardScene
}
