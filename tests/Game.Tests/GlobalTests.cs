/*
 * Checks that menu sound follows the saved switches: the Menu_BG clip plays by default, and with
 * ismusic and issfx saved as 0 before a reload, neither music nor a button sound plays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GlobalTests
{
	/// <summary>
	/// Any AudioSource on any live object playing that clip.
	/// </summary>
	static bool Playing(string clip)
	{
		return Engine.Objects.SelectMany(g => g.GetComponents<AudioSource>()).Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);
	}

	[Fact]
	public void MenuMusicPlaysOnlyWhileMusicIsSwitchedOn()
	{
		GlobalInf.gameover = false;
		World.Start();
		World.Wait(2);
		Assert.True(Playing("Menu_BG"));

		Engine.Reset();
		PlayerPrefs.SetInt("ismusic", 0);
		PlayerPrefs.SetInt("issfx", 0);
		Scenes.Register();
		Application.LoadLevel(0);
		World.Wait(2);
		Assert.False(GlobalInf.ismusic);
		Assert.False(Playing("Menu_BG"));
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		Assert.False(Engine.Objects.SelectMany(g => g.GetComponents<AudioSource>()).Any(s => s.isPlaying));
	}
}
