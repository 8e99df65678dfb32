using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
	[Fact]
	public void MenuStartGameOpensTheActionScene ()
	{
		Load ("Menu");
		Click ("Start Game");
		Run (0.1f);
		Assert.NotNull (Button ("Continue"));
		Assert.Equal ("Funds: $0", TextOf ("Funds"));
	}
}
