using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuBootsToTheMainMenuWithTheStartingPurse()
	{
		World.Start();
		World.Wait(4);
		Assert.True(World.Find<MainUI>().gameObject.activeInHierarchy);
		Assert.Equal("200", World.Label("moneylabel"));
		Assert.Equal("20", World.Label("diamondlabel"));
		Assert.Equal("30/30", World.Label("energylabel"));
	}
}
