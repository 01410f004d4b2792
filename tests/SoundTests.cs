using System.Linq;
using UnityEngine;
using Xunit;

// SoundMan plays, fades, cross-fades and pauses music and plays effects, as the scene's
// SoundMan object sets it up.
public class SoundTests
{
	public static AudioSource Playing(string clip)
	{
		return Object.FindObjectsOfType<AudioSource>().FirstOrDefault(s => s.clip != null && s.clip.name == clip && s.isPlaying);
	}

	[Fact]
	public void MusicPlaysCrossFadesAndPauses() { Isolated.Run(typeof(SoundTests), nameof(MusicBody)); }

	static void MusicBody()
	{
		Game.Start();
		Assert.True(SoundMan.PlayBGM("brg_bgm_ttl"));
		Game.Step();
		AudioSource title = Playing("brg_bgm_ttl");
		Assert.NotNull(title);
		Assert.True(title.loop);
		Assert.False(SoundMan.PlayBGM("brg_bgm_ttl"));

		// The same slot fades the title out over 1 s, then fades the menu in over 1 s.
		Assert.True(SoundMan.FadeBGM("brg_bgm_mnu", 1.0f, 1.0f));
		Game.Step(30);
		Assert.InRange(title.volume, 0.4f, 0.6f);
		Game.Step(31);
		AudioSource menu = Playing("brg_bgm_mnu");
		Assert.NotNull(menu);
		Assert.Null(Playing("brg_bgm_ttl"));
		Game.Step(60);
		Assert.Equal(1.0f, menu.volume, 3);

		// A cross-fade of no time switches at once.
		Assert.True(SoundMan.FadeBGM("brg_bgm_ttl", 0.0f, 1.0f));
		Game.Step();
		Assert.NotNull(Playing("brg_bgm_ttl"));

		SoundMan.PauseAll(true);
		Game.Step();
		Assert.Null(Playing("brg_bgm_ttl"));
		SoundMan.PauseAll(false);
		Game.Step();
		Assert.NotNull(Playing("brg_bgm_ttl"));

		SoundMan.Stop(SoundMan.SOUND_KIND.BGM, 0.5f);
		Game.Step(31);
		Assert.Null(Playing("brg_bgm_ttl"));

		// Each stage loads its two tracks and releases them after; the table never fills up.
		for (int i = 0; i < 20; i++)
		{
			Main.LoadBGM(1);
			Main.ReleaseBGM(1);
		}
		Main.LoadBGM(2);
		Main.PlayStageBGM(2);
		Game.Step();
		Assert.NotNull(Playing("brg_bgm_stg02"));
	}

	[Fact]
	public void ASlotHoldingAnotherKindTakesTheNewSound() { Isolated.Run(typeof(SoundTests), nameof(SlotBody)); }

	static AudioClip Clip(string path) { return (AudioClip)Resources.Load("Sound/" + path, typeof(AudioClip)); }

	// A slot as SoundMan sets one up, asked to cross-fade from an effect, then to switch at once.
	static void SlotBody()
	{
		Game.Start();
		SoundMan man = Object.FindObjectsOfType<SoundMan>()[0];
		SoundObject slot = new SoundObject();
		Assert.True(slot.Init(man.g_SESource));
		slot.Play(SoundMan.SOUND_KIND.SE, Clip("SE/brg_se_ok"), 0.0f, 1.0f, false);
		Assert.True(slot.Fade2BGM(Clip("BGM/brg_bgm_ttl"), 0.5f, 1.0f));
		for (int i = 0; i < 120; i++)
		{
			Game.Step();
			slot.Update();
		}
		// The music plays on past the effect's length.
		Assert.True(slot.IsSounKind(SoundMan.SOUND_KIND.BGM));
		Assert.NotNull(Playing("brg_bgm_ttl"));

		Assert.True(slot.Fade2ENV(Clip("BGM/brg_bgm_mnu"), 0.0f, 1.0f));
		Game.Step();
		Assert.True(slot.IsSounKind(SoundMan.SOUND_KIND.ENV));
		Assert.NotNull(Playing("brg_bgm_mnu"));
		Assert.Null(Playing("brg_bgm_ttl"));
	}

	[Fact]
	public void EffectsAreThrottledAndFollowTheOption() { Isolated.Run(typeof(SoundTests), nameof(EffectBody)); }

	static int OneShots(string clip)
	{
		return AudioSource.Played.Count(p => p.oneShot && p.clip.name == clip);
	}

	static void EffectBody()
	{
		Game.Start();
		int before = OneShots("brg_se_ok");
		SoundMan.PlaySE("brg_se_ok");
		SoundMan.PlaySE("brg_se_ok");
		Assert.Equal(before + 1, OneShots("brg_se_ok"));
		// 0.1 s later the same effect may play again.
		Game.Step(7);
		SoundMan.PlaySE("brg_se_ok");
		Assert.Equal(before + 2, OneShots("brg_se_ok"));

		Data.SetSEEnable(0);
		SoundMan.PlaySE("brg_se_cancel");
		Assert.Equal(0, OneShots("brg_se_cancel"));
		Data.SetBgmEnable(0);
		Assert.False(SoundMan.PlayBGM("brg_bgm_mnu"));
		// Music asked for while off is superseded by a track played once it is on: a resume
		// keeps that track.
		Data.SetBgmEnable(1);
		Assert.True(SoundMan.PlayBGM("brg_bgm_ttl"));
		SoundMan.PauseAll(true);
		SoundMan.PauseAll(false);
		Game.Step();
		Assert.NotNull(Playing("brg_bgm_ttl"));
		Assert.Null(Playing("brg_bgm_mnu"));
	}
}
