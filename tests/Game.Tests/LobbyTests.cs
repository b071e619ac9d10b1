using UnityEngine;
using Xunit;

/// <summary>Lobby jobs as a player types them from the start.</summary>
[Collection("Engine")]
public class LobbyTests
{
	[Fact]
	public void HeroStoreOpensFromTheLobbyAndEscapeGoesBack()
	{
		using (HostSession game = new HostSession())
		{
			game.ToLobby();
			game.Type("MyUIMainLobby.OnBtnHeroStore");
			Assert.True(game.Logged("GUI_Tap_Lobby_HeroShop"));
			game.Type("esc");
			Assert.True(game.Until(() => game.Logged("OnBtnBack"), 1f));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
