using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// The small scripts on the engine stand-in, in this process.
public class SmallScriptTests
{
	[Fact]
	public void GameDataKeepsCoinsInPlayerPrefs()
	{
		GameFixture.Install();
		// After a fresh install no coin value is stored, so LoadCoin reads 0; after Restart the
		// saved 250 must still be there.
		Assert.Equal(0, GameData.LoadCoin());
		GameData.SaveCoin(250);
		GameFixture.Restart();
		Assert.Equal(250, GameData.LoadCoin());
	}

	[Fact]
	public void TitleCharacterShowsOnlyTheSavedCharacter()
	{
		GameFixture.Install();
		// Index 2 picks the third of the three players, the only one expected to be active after
		// one frame.
		PlayerPrefs.SetInt("SelectPlayer", 2);
		TitleCharacter title = new GameObject("Title").AddComponent<TitleCharacter>();
		title.players = new[] { new GameObject("a"), new GameObject("b"), new GameObject("c") };
		Engine.Frame();
		Assert.Equal(new[] { false, false, true }, title.players.Select(p => p.activeSelf));
	}

	[Fact]
	public void DestroyEffectRemovesItsObjectAfterItsTime()
	{
		GameFixture.Install();
		GameObject fx = new GameObject("fx");
		fx.AddComponent<DestroyEffect>().time = 1f;
		// With a 1 second lifetime, 0.9 s leaves the object alive and a further 0.2 s (1.1 s in
		// total) removes it.
		Engine.Run(0.9f);
		Assert.True(fx);
		Engine.Run(0.2f);
		Assert.False(fx);
	}

	[Fact]
	public void ControlSceneAsksForTheShopAfterTheFirstKey()
	{
		GameFixture.Install();
		Engine.RegisterScene("Shop", () => { });
		new GameObject("Control").AddComponent<ControlScene>();
		// One idle second with no key pressed must not load any scene, so the loaded name stays
		// empty.
		Engine.Run(1f);
		Assert.Equal("", Application.loadedLevelName);
		Input.Press(KeyCode.Space);
		// The scene load must fall between 0.4 s and 0.6 s after the key press.
		Engine.Run(0.4f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Shop", Application.loadedLevelName);
	}

	[Fact]
	public void FadeinFadeoutFadesItsWidgetIn()
	{
		GameFixture.Install();
		GameObject go = new GameObject("Fade");
		go.AddComponent<FadeinFadeout>();
		UIWidget w = go.GetComponent<UIWidget>();
		Assert.Equal((1000, 0f), (w.depth, w.alpha));
		// Alpha starts at 0, is between 0.3 and 0.7 at 0.25 s, and is exactly 1 by 0.55 s.
		Engine.Run(0.25f);
		Assert.InRange(w.alpha, 0.3f, 0.7f);
		Engine.Run(0.3f);
		Assert.Equal(1f, w.alpha);
	}

	[Fact]
	public void RandomNamesAreLettersThenDigits()
	{
		// A fixed seed makes the 300 draws repeatable.
		UnityEngine.Random.InitState(3);
		for (int i = 0; i < 300; i++) {
			string name = RandomName.GetName();
			Assert.Matches("^[a-z]*[0-9]+$", name);
			Assert.InRange(name.Length, 2, 19);
		}
	}

	[Fact]
	public void AlphaTextPulsesAndSetFPSSetsTheFrameRate()
	{
		GameFixture.Install();
		GameObject go = new GameObject("Press");
		GUITexture tex = go.AddComponent<GUITexture>();
		go.AddComponent<AlphaText>().speedFade = 2f;
		go.AddComponent<SetFPS>().fpsTarget = 45;
		Engine.Run(0.5f);
		// Expected alpha is 0.5 * sin(speedFade * elapsed) = 0.5 * sin(1) ≈ 0.421, compared to
		// three decimal places.
		Assert.Equal(0.5f * Math.Sin(2f * 0.5f), tex.color.a, 3);
		Assert.Equal(45, Application.targetFrameRate);
	}

	[Fact]
	public void BoxAniManageHoldsOpensAndSetsTheBoxFrame()
	{
		GameFixture.Install();
		GameObject go = new GameObject("Box");
		Animator anim = go.AddComponent<Animator>();
		BoxAniManage box = go.AddComponent<BoxAniManage>();
		Engine.Frame();
		Assert.Equal(0f, anim.speed);
		box.Open();
		Engine.Run(0.5f);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("BoxOpen"));
		Assert.InRange(anim.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.4f, 0.6f);
		box.SetAnimationFrame(0.25f);
		Engine.Run(0.5f);
		// After SetAnimationFrame(0.25), another 0.5 s must leave normalized time at 0.25, so
		// playback must not move on.
		Assert.Equal(0.25f, anim.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
	}

	[Fact]
	public void UIJumpTextShowsATextThatTextPanelHidesWhenItsTweenEnds()
	{
		GameFixture.Install();
		UIJumpText jump = new GameObject("UIJumpText").AddComponent<UIJumpText>();
		Engine.Frame();
		Transform pool = jump.m_jump.transform;
		// The first frame fills a pool of 60 labels, and ShowJumpText must activate exactly one of
		// them.
		Assert.Equal(60, pool.childCount);
		jump.ShowJumpText("+100", Color.white, 1f);
		GameObject[] shown = Enumerable.Range(0, pool.childCount).Select(i => pool.GetChild(i).gameObject).Where(g => g.activeSelf).ToArray();
		Assert.Single(shown);
		Assert.Equal("+100", shown[0].GetComponent<UILabel>().text);
		Engine.Run(0.8f);
		Assert.True(shown[0].activeSelf);
		// The label stays visible through 0.8 s and must be hidden by 1.1 s.
		Engine.Run(0.3f);
		Assert.False(shown[0].activeSelf);
	}

	[Fact]
	public void ActorSoundPlaysAVoiceOfTheRoleAndFollowsTheSoundSetting()
	{
		GameFixture.Install();
		ActorSound sound = new GameObject("ActorSound").AddComponent<ActorSound>();
		AudioClip[] clips = { Resources.Load<AudioClip>("Sounds/ok"), Resources.Load<AudioClip>("Sounds/out") };
		// Only role 2 has clips; PlayActorVoice(0) hits an empty list and PlayActorVoice(4) is
		// past the four entries, so neither may set a clip.
		sound.sound_list = Enumerable.Range(0, 4).Select(i => new ActorSound.ActorVoice { audioClip = i == 2 ? clips.ToList() : new System.Collections.Generic.List<AudioClip>() }).ToList();
		sound.PlayActorVoice(2);
		Assert.Contains(sound.m_audioSource.clip, clips);
		sound.m_audioSource.clip = null;
		sound.PlayActorVoice(0);
		sound.PlayActorVoice(4);
		Assert.Null(sound.m_audioSource.clip);
		PlayerData.audio_on = false;
		// Mute must follow PlayerData.audio_on once another frame has run.
		Engine.Frame();
		Assert.True(sound.m_audioSource.mute);
		PlayerData.audio_on = true;
		Engine.Frame();
		Assert.False(sound.m_audioSource.mute);
	}
}
