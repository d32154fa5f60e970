/*
 * Checks the light-breathing scripts of both halves, the music and effect players and the walkers'
 * noise volume. Each test steps a session and reads Light, AudioSource and script fields found by
 * object name.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>The lights' breathing, fades and flashes; the music, effects and noise.</summary>
public class LightAndSoundTests
{
	[Fact]
	public void LeftBrainsLightBreathesFlashesAndFades()
	{
		Session s = Session.LeftBrain();
		Light light = Session.Get<Light>("Point light");
		lightbreathing_normal breathing = Session.Get<lightbreathing_normal>("Point light");
		s.Run("step 40");
		// After 40 steps the range follows currentlightlevel, within 75.48 to 115.48. The Right
		// Brain's range tops out 20 lower.
		Assert.Equal(breathing.currentlightlevel(), light.range, 0);
		Assert.InRange(light.range, 75.48f, 115.48f);

		// Lightmode 180 starts a flash: range 500 and intensity climbing toward 8. After 179 steps
		// in all, lightmode is back to 0 and intensity to 1.
		breathing.lightmode = 180;
		s.Run("step 60");
		Assert.Equal(500, light.range);
		Assert.Equal(1 + 59 / 60f * 7, light.intensity, 3);
		s.Run("step 119");
		Assert.Equal(0, breathing.lightmode);
		Assert.Equal(1, light.intensity);

		// Lightmode 1 fades the Left Brain light by 50 in one step. The Right Brain test below
		// loses only 5.
		breathing.lightmode = 1;
		s.Run("step");
		Assert.Equal(450, light.range);
	}

	[Fact]
	public void RightBrainsLightBreathesLowAndFadesSlowly()
	{
		Session s = Session.RightBrain();
		Light light = Session.Get<Light>("Point light");
		s.Run("step 40");
		Assert.InRange(light.range, 75.48f, 95.48f);
		float range = light.range;
		Session.Get<lightbreathing_p2>("Point light").lightmode = 1;
		s.Run("step");
		Assert.Equal(range - 5, light.range, 3);
	}

	[Fact]
	public void MusicPlaysOneTrackAtATime()
	{
		Session s = Session.LeftBrain();
		musiccontrol music = Session.Get<gamelogic>("Logic").musiccontrol;
		music.playmusic(2);
		GameObject song = GameObject.Find("CurrentSong");
		Assert.Equal("song 2", song.GetComponent<AudioSource>().clip.name);
		Assert.Same(GameObject.Find("GlobalGameLogic").transform, song.transform.parent);
		// Every track but 5 loops.
		s.Run("step 3001");
		Assert.True(song.GetComponent<AudioSource>().isPlaying);
		music.playmusic(2);
		Assert.Same(song, GameObject.Find("CurrentSong"));
		// Playing a new track destroys the old CurrentSong. Track 5 does not loop, so its object
		// is gone between steps 2999 and 3001.
		music.playmusic(5);
		Assert.True(song == null);
		s.Run("step 2999");
		Assert.NotNull(GameObject.Find("CurrentSong"));
		s.Run("step 2");
		Assert.Null(GameObject.Find("CurrentSong"));
		music.playmusic(1);
		// -1 stops whatever plays and leaves no CurrentSong.
		music.playmusic(-1);
		Assert.Null(GameObject.Find("CurrentSong"));
	}

	[Fact]
	public void EffectsLastTheirClipAndNoiseFollowsTheWalker()
	{
		Session s = Session.RightBrain();
		Session.Get<playsounds>("SoundEffects").playeffect(2);
		Assert.Equal("effect 2", Session.Get<AudioSource>("Sound Effect").clip.name);
		// Effect 2's object outlives 49 steps but not 51, lasting its clip. Meanwhile the noise
		// volume tracks the walker's absvel.
		s.Run("axis Vertical 1", "axis Horizontal 1", "step 49");
		Assert.NotNull(GameObject.Find("Sound Effect"));
		Assert.Equal(Session.Get<FPSWalker_PlayerTwo>("First Person Controller").absvel, Session.Get<AudioSource>("Noise").volume);
		s.Run("step 2");
		Assert.Null(GameObject.Find("Sound Effect"));

		s = Session.LeftBrain();
		s.Visit(Session.Get<gamelogic>("Logic").X_TRAIN);
		s.Run("axis Vertical 1", "axis Horizontal 1", "step 5");
		Assert.InRange(Session.Get<AudioSource>("Noise").volume, 0.1f, 1);
		Assert.Equal(Session.Get<FPSWalker_Clockwork>("First Person Controller").absvel, Session.Get<AudioSource>("Noise").volume);
	}

	[Fact]
	public void CoresStaticRisesWhileStillAndLeadsBackToXAncient()
	{
		Session s = Session.LeftBrain();
		gamelogic logic = Session.Get<gamelogic>("Logic");
		s.Visit(logic.CORE);
		// At CORE, standing still for 100 steps ties the noise volume to staticvol. Within 300
		// more steps, level 9 loads and the room is X_ANCIENT.
		s.Run("step 100");
		Assert.Equal(Session.Get<FPSWalker_Core>("First Person Controller").staticvol, Session.Get<AudioSource>("Noise").volume);
		Assert.Contains("loaded level 9", s.Run("step 300"));
		Assert.Equal(logic.X_ANCIENT, logic.currentroom);
	}
}
