/*
 * Checks the start reached through Game.NewGame: the loading bar fills and is removed, and only
 * the first vehicle is under control.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoadingFillsItsBarThenGoes()
	{
		Game.NewGame();
		Game.Do("frames 9");
		// 9 frames give 0.02 on the bar; by 480 more frames the Loading object is gone.
		Assert.Equal(0.02f, Game.Get<Slider>("RCCCanvas/Loading/Bar").value, 3);
		Game.Do("frames 480");
		Assert.Null(GameObject.Find("Loading"));
		Game.NoErrors();
	}

	[Fact]
	public void NewGameReachesTheMapInTheFirstVehicle()
	{
		Game.NewGame();
		Assert.NotNull(GameObject.Find("Gamelog"));
		Assert.Equal("HurlimannH490", Game.Get<RCCCarCamera>("VehicleCam").playerCar.name);
		Assert.True(Game.Get<RCCCarControllerV2>("HurlimannH490").enabled);
		// Only the camera's current car has its controller enabled.
		Assert.False(Game.Get<RCCCarControllerV2>("Casei").enabled);
		Game.NoErrors();
	}
}
