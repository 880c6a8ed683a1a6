using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void SoundButtonTurnsSoundOffAndOn () {
		MainCameraControl menu = On(Make<MainCameraControl>());
		audio.OpenSound("uzi");
		menu.SooundButton();
		Assert.False(Playing("uzi"));
		audio.OpenSound("menu");
		Assert.False(Playing("menu"));
		menu.SooundButton();
		Assert.True(Playing("menu"));
		audio.OpenSound("no such sound");
		audio.StopSound("no such sound");
	}
}
