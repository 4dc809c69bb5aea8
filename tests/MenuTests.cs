/*
 * Drives the menu scenes through Host, which loads scenes, builds objects, steps single frames and
 * advances simulated time, then checks component state found with Find. Each test seeds
 * PlayerPrefs or static CharacterData and UnlockMonitor fields before loading, because the scenes
 * read them on load or on their first frame. Clicks go through UICamera.Click, and scene changes
 * are read back from Application.loadedLevelName.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	/// <summary>
	/// Matches on index and on enabled, so a disabled CharacterButton with the same index is never
	/// returned.
	/// </summary>
	static CharacterButton Button(int index) {
		return Find<CharacterButton>(b => b.index == index && b.enabled);
	}

	/// <summary>
	/// Reads a stat bar's value as the number of enabled UISprite children, meaning lit segments.
	/// </summary>
	static int Lit(GameObject bar) {
		return bar.GetComponentsInChildren<UISprite>().Count(s => s.enabled);
	}

	/// <summary>
	/// The movie texture is 5 s long, so the load must happen between 3.95 s and 4.05 s, one second
	/// before the end; Register gives the Intro2 load a scene to build.
	/// </summary>
	[Fact]
	public void IntroMovieLoadsIntro2OneSecondBeforeItEnds() {
		Host.Register("Intro2", () => { });
		MoviePlay play = null;
		Host.Build(() => {
			GameObject intro = new GameObject("Intro");
			intro.AddComponent<IntroAnimationEndContinue>();
			play = intro.AddComponent<MoviePlay>();
			play.textures = new MovieTexture[] { new MovieTexture(5) };
			intro.AddComponent<MeshRenderer>().material.mainTexture = play.textures[0];
		});
		Host.Run(3.95f);
		Assert.True(play.textures[0].isPlaying && play.textures[0].loop);
		Assert.Null(Application.loadedLevelName);
		Host.Run(0.1f);
		Assert.Equal("Intro2", Application.loadedLevelName);
	}

	/// <summary>
	/// Only unlocked3 is saved, yet buttons 0, 1 and 3 are open and 2 shows its lock and the
	/// "portrait2 copy" sprite.
	/// </summary>
	[Fact]
	public void CharacterSelectLocksUnsavedCharactersAndSelectsOpenOnes() {
		PlayerPrefs.SetInt("unlocked3", -1);
		Host.Load(Scenes.Select);
		Host.Frame();
		Assert.False(Button(0).locked || Button(1).locked || Button(3).locked);
		Assert.True(Button(2).locked && Button(2).lockedSprite.enabled);
		Assert.Equal("portrait2 copy", Button(2).GetComponentInChildren<PortraitSelector>().GetComponentInChildren<UISprite>().spriteName);
		// Clicking the locked button leaves currCharacter at 1 rather than 2.
		UICamera.Click(Button(2).gameObject);
		Assert.Equal(1, CharacterData.currCharacter);

		UICamera.Click(Button(3).gameObject);
		Assert.Equal(3, CharacterData.currCharacter);
		Assert.True(Button(3).selectedSprite.enabled && !Button(1).selectedSprite.enabled);
		// The bars animate: at 0.35 s Speed still shows 9 lit segments, and after another second
		// they settle at 10, 5 and 10.
		Stats stats = Find<Stats>();
		Host.Run(0.35f);
		Assert.Equal(9, Lit(stats.Speed));
		Host.Run(1f);
		Assert.Equal(new[] { 10, 5, 10 }, new[] { Lit(stats.Strength), Lit(stats.Speed), Lit(stats.Handling) });
		GameObject[] models = Find<CharacterSelectModel>().models;
		Assert.Equal(new[] { 3 }, Enumerable.Range(0, 9).Where(i => models[i].activeSelf));
		MoviePlay movie = Find<MoviePlay>();
		Assert.Same(movie.textures[3], movie.renderer.material.mainTexture);
		Assert.True(movie.textures[3].isPlaying);

		// A second click on the selected button starts the exit: at 0.9 s the scene is unchanged
		// and the Blocker is scaled past 60, and by 1.1 s Map is loaded.
		UICamera.Click(Button(3).gameObject);
		Host.Run(0.9f);
		Assert.Equal(Scenes.Select, Application.loadedLevelName);
		Assert.True(Find<Blocker>().transform.localScale.x > 60);
		Host.Run(0.2f);
		Assert.Equal("Map", Application.loadedLevelName);
	}

	/// <summary>
	/// With lastUnlockedIndex 5 set before load, reward 0 shows only portrait5 after 2.5 s, has
	/// moved down, drops its lock sprite and resets the index to -1.
	/// </summary>
	[Fact]
	public void UnlockShowsThePortraitSlidingInAndRemovesTheLock() {
		UnlockMonitor.lastUnlockedIndex = 5;
		Host.Load(Scenes.Select);
		GameObject reward = Find<UnlockMonitor>().rewards[0];
		float y = reward.transform.position.y;
		Host.Run(2.5f);
		Assert.Equal(new[] { "portrait5" }, reward.GetComponentInChildren<PortraitSelector>().GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
		Assert.True(reward.transform.position.y < y);
		Assert.False(reward.GetComponent<CharacterButton>().lockedSprite.enabled);
		Assert.Equal(-1, UnlockMonitor.lastUnlockedIndex);
	}

	/// <summary>
	/// For character 2, maxLevel2 = 2 leaves levels 0 to 2 open and 3 to 6 locked.
	/// </summary>
	[Fact]
	public void MapLocksLevelsAboveMaxLevelAndShowsStarsAndOpponents() {
		CharacterData.currCharacter = 2;
		PlayerPrefs.SetInt("maxLevel2", 2);
		PlayerPrefs.SetInt("star21_2", 1);
		PlayerPrefs.SetInt("star31_2", 1);
		Host.Load("Map");
		Host.Frame();
		CharacterButtonMap[] levels = Enumerable.Range(0, 7).Select(i => Find<CharacterButtonMap>(b => b.index == i)).ToArray();
		Assert.Equal(new[] { false, false, false, true, true, true, true }, levels.Select(l => l.locked));
		CharacterButtonMap one = levels[1];
		// With the two star keys set, level 1 lights star1 and star2 in different colours and
		// leaves star3 grey; its background colour and portrait come from character 5.
		Assert.Equal(new Color(4 / 255f, 250 / 255f, 1f), one.star1.color);
		Assert.Equal(Color.white, one.star2.color);
		Assert.Equal(Color.grey, one.star3.color);
		Assert.Equal(CharacterData.IntToCol(CharacterData.cols[5]), one.background.color);
		Assert.Equal("portrait5", one.GetComponentInChildren<PortraitSelector>().GetComponentInChildren<UISprite>().spriteName);

		// Clicking a locked level keeps currLevel at 0; a second click on the selected level loads
		// the Level scene within 1.1 s.
		UICamera.Click(levels[4].gameObject);
		Assert.Equal(0, CharacterData.currLevel);
		UICamera.Click(one.gameObject);
		Assert.Equal(1, CharacterData.currLevel);
		Assert.True(one.selectedSprite.enabled && !levels[0].selectedSprite.enabled);
		UICamera.Click(one.gameObject);
		Host.Run(1.1f);
		Assert.Equal(Scenes.Level, Application.loadedLevelName);
	}

	/// <summary>
	/// Each award has 17 icons: Award3, whose pref is saved, enables only icon 3, while Award4,
	/// with no pref, enables only icon 16.
	/// </summary>
	[Fact]
	public void AwardsShowSavedIconsAndResetClearsThem() {
		PlayerPrefs.SetInt("Award3", -1);
		Host.Register("Awards", () => {
			for (int a = 3; a <= 4; a++) {
				Award award = new GameObject("Award" + a).AddComponent<Award>();
				award.atype = a;
				award.icons = Enumerable.Range(0, 17).Select(i => new GameObject("icon" + i).AddComponent<UISprite>()).ToArray();
			}
			new GameObject("Reset").AddComponent<DebugResetRewards>();
		});
		Host.Load("Awards");
		Host.Frame();
		Assert.True(Find<Award>(a => a.name == "Award3").icons.Select((s, i) => s.enabled == (i == 3)).All(x => x));
		Assert.True(Find<Award>(a => a.name == "Award4").icons.Select((s, i) => s.enabled == (i == 16)).All(x => x));
		// The reset deletes the Award3 key within one frame, and Award3 switches to icon 16 on the
		// next.
		UICamera.Click(Find<DebugResetRewards>().gameObject);
		Host.Frame();
		Assert.False(PlayerPrefs.HasKey("Award3"));
		Host.Frame();
		Assert.True(Find<Award>(a => a.name == "Award3").icons[16].enabled);
	}

	[Fact]
	public void GameOverPlaysTheCurrentCharactersMovie() {
		CharacterData.currCharacter = 4;
		Host.Load("GameOver");
		Host.Frame();
		MoviePlay movie = Find<MoviePlay>();
		Assert.Same(movie.textures[4], movie.renderer.material.mainTexture);
		Assert.True(movie.textures[4].isPlaying);
	}

	/// <summary>
	/// After 1.1 s on the select screen the Blocker has shrunk to almost zero. The Persist object
	/// then survives the load into Level as the only tagged instance, and its second AudioSource
	/// carries the music.
	/// </summary>
	[Fact]
	public void MusicPersistsAcrossScenesAndTransitionsMuteThenRestore() {
		Host.Load(Scenes.Select);
		Host.Run(1.1f);
		GameObject persist = GameObject.FindGameObjectWithTag("Persist");
		Assert.True(Find<Blocker>().transform.localScale.x < 0.001f);
		Host.Load(Scenes.Level);
		Host.Frame();
		Assert.Equal(new[] { persist }, GameObject.FindGameObjectsWithTag("Persist"));
		AudioSource music = persist.GetComponents<AudioSource>()[1];
		Assert.Equal("game music", music.clip.name);
		Assert.True(music.isPlaying);
		// The clip changes to menu music as soon as Results is loaded, before any frame runs.
		Host.Load("Results");
		Assert.Equal("menu music", music.clip.name);

		Host.Frame();
		// playOut sets the music volume to 0 while the first AudioSource stays at full volume and
		// keeps playing. The Blocker reaches scale 70 by 1.1 s, and the music is back at 1 two
		// seconds later.
		Find<Blocker>().playOut();
		Assert.Equal(0, music.volume);
		Assert.Equal(1, persist.audio.volume);
		Assert.True(persist.audio.isPlaying);
		Host.Run(1.1f);
		Assert.Equal(70, Find<Blocker>().transform.localScale.x, 2);
		Assert.Equal(0, music.volume);
		Host.Run(2f);
		Assert.Equal(1, music.volume);
	}
}
