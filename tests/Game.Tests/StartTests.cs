using Xunit;

public class StartTests
{
	[Fact]
	public void StartReachesTheHub()
	{
		string output = HostRun.Run(HostRun.NewUserFolder(), "wait 12", "click GameStart.Start_Item", "wait 5", "show");
		Assert.Contains("scene: SwitchUIScene", output);
		Assert.Contains("m_TopGoldLabel:", output);
	}
}
