using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

using Sce.PlayStation.Core.Audio;

using Sce.PlayStation.Core;

namespace galdanix
{
	/// <summary>
	/// Singleton that owns every sound and music unit. initialise() must run before any play, stop,
	/// set or Dispose call, because sounds_ and musics_ stay null until then.
	/// </summary>
	public class GameSoundManager : IDisposable
	{
		private Dictionary<String, SoundUnit> sounds_;
		private Dictionary<String, MusicUnit> musics_;
		private BgmPlayer bgmPlayer_;
		private static GameSoundManager instance_ = null;
		private static readonly object lock_ = new object ();

		private readonly String audioDataPath = "/Application/galdanix_data/Audio/";

		private bool musicMuted_ = false;
		private bool sfxMuted_ = false;
		/// <summary>
		/// The empty string means no track is requested. The name is kept while music is muted so
		/// that unmuting can restart the same track.
		/// </summary>
		private String musicPlaying_ = "";

		/// <summary>Singleton. Gets the instance of GameSoundManager in order to play all audio during the game.</summary>
		public static GameSoundManager Instance {
			get {
				// Locking makes sure only one instance is created, even when Instance is first
				// read from several threads.
				lock(lock_)
				{
					if(instance_ == null)
						instance_ = new GameSoundManager();
					return instance_;
				}
			}
		}

		private GameSoundManager()
		{
		}

		/// <summary>Creates the sounds and musics</summary>
		public void initialise()
		{
			sounds_ = new Dictionary<string, SoundUnit>();
			musics_ = new Dictionary<string, MusicUnit>();
			/*
			 * Game race audio
			 */
			addSound("BarrierPass", 0, 1.0f);
			addSound("Boost", 0, 1.0f);
			addSound("CreditsLose", 0, 0.8f);
			addSound("CreditsReceive", 0, 0.8f);
			addSound("Engine", 0, 0.25f);			
			addSound("Explosion", 0, 1.0f);
			addSound("GameCantMove", 0, 0.5f);
			addSound("HitBarrier",0,1.0f);
			addSound("HitShip",0,1.0f);
			addSound("Invincibility", 0, 0.8f);
			/*
			 * Menu sounds
			 */
			addSound("LevelSelectShowCityCapital", 0, 1.0f);
			addSound("LevelSelectShowCityGeneric", 0, 1.0f);
			addSound("LevelSelectTravelHere", 0, 1.0f);
			addSound("MenuBack", 0, 0.7f);
			addSound("MenuOptionChoose", 0, 1.0f);
			// setPitch only finds names already added, so it has to follow the matching addSound;
			// otherwise it just prints an error.
			setPitch("MenuOptionChoose", 2.0f);
			addSound("MenuOptions", 0, 1.0f);
			addSound("MenuShop", 0, 1.0f);
			addSound("MenuStartMission", 0, 1.0f);
			addSound("MenuSurvival", 0, 1.0f);
			addSound("Pickup", 0, 0.35f);
			setPitch("Pickup", 1.781797f);
			addSound("ScrapeWall", 0, 1.0f);
			setPitch("ScrapeWall", 0.5f);
			addSound("Teleport",0,1.0f);
			addSound("TechExplosion", 0, 1.0f);
			
			/*
			 * Music
			 */
			addMusic("BGMusic", 0, 1.0f);
			addMusic("BGMusic2",0,1.0f);
			addMusic("LevelSelectMusic",0,1.0f);
			addMusic("LevelSuccess",0,1.0f);
			addMusic("TitleMusic",0,1.0f);
		}

		/// <summary>Disposes of the loaded audio</summary>
		public void Dispose()
		{
			// Only units that loaded are in the maps, so every Dispose here has something to
			// release.
			foreach(KeyValuePair<string, SoundUnit> sound in sounds_)
				sound.Value.Dispose();

			foreach(KeyValuePair<string, MusicUnit> music in musics_)
				music.Value.Dispose();
		}

		/// <summary>Mutes the game audio</summary>
		public void muteAll() { String track = musicPlaying_; stopMusic(); musicPlaying_ = track; sfxMuted_ = true; }
		
		/// <summary>Unmutes the game audio</summary>
		public void unmuteAll() { sfxMuted_ = false; if(!(musicPlaying_ == "")) playMusic(musicPlaying_); }
		
		/// <summary>Checks whether SFX is muted or not</summary>
		public bool isSfxMuted() { return sfxMuted_; }

		/// <summary>Mutes SFX</summary>
		public void muteSfx() { sfxMuted_ = true; }
		
		/// <summary>Unmutes SFX</summary>
		public void unmuteSfx() { sfxMuted_ = false; }
		
		/// <summary>Checks whether Music is muted or not</summary>
		public bool isMusicMuted() { return musicMuted_; }
		
		/// <summary>Mutes Music</summary>
		public void muteMusic() { musicMuted_ = true; if(!(bgmPlayer_ == null)) { bgmPlayer_.Stop(); bgmPlayer_.Dispose(); bgmPlayer_ = null; }}

		/// <summary>Unmutes Music</summary>
		public void unmuteMusic() { musicMuted_ = false; if(!(musicPlaying_ == "")) playMusic(musicPlaying_, true); }

		/// <summary>Plays the sound passed as a string, doesn't loop - wraps function below</summary>
		public void playSound(string soundName) { playSound(soundName, false); }
		
		/// <summary>Plays the sound passed as a string, loop or not</summary>
		public void playSound(string soundName, bool looped)
		{
			// Requests made while SFX is muted are dropped, not queued, so a looped sound asked
			// for during mute does not start on unmute.
			if(sfxMuted_) return;
			if(sounds_.ContainsKey(soundName))
			{
				SoundUnit unit = sounds_[soundName];
				// Each name has a single shared player, so the loop flag set here applies to that
				// player until the next call.
				unit.setLoop(looped);
				unit.play();
			}
		}

		/// <summary>Stops a currently playing sound, if there is one</summary>
		public void stopSound(string soundName)
		{
			if(sounds_.ContainsKey(soundName))
				sounds_[soundName].stop();
		}

		/// <summary>Modifies the amplitude of a (music or sfx) sound</summary>
		/// <param name="soundName">The sound or music to change</param>
		/// <param name="amplitude">The amplitude to set it to</param>
		public void setAmplitude(string soundName, float amplitude)
		{
			// Sounds are checked before music, so a name present in both maps only changes the
			// sound.
			if(sounds_.ContainsKey(soundName))
				sounds_[soundName].setAmplitude(amplitude);
			else if(musics_.ContainsKey(soundName))
				musics_[soundName].setAmplitude(amplitude);
			else
				Console.WriteLine("Error: tried to change the amplitude of " + soundName + ", which doesn't exist.");
		}

		/// <summary>Modifies the pitch of a (sfx) sound</summary>
		/// <param name="soundName">The soundName to change</param>
		/// <param name="pitch">The pitch factor: 1 = normal, 2 = 2 times faster etc.; down to 0.1 I think... above 2 seems too silly so go to the top start where it goes back to 1</param>
		/// <remarks>"We've designed a driver to achieve the target sample rate at minimum at 0.5 speed (that is, down to 24kHz)" [PS Forum] that maps to a pitch of 0.5 i.e. (24kHz/48kHz)*2 hence maximum pitch is at 2.0 where the pitch will only go to 22.05kHz (48kHz/2) which is too low so we need to have this go over where it:</remarks>
		/// 	1. Goes to 2.0 --> 48kHz (default)
		/// 	2. Goes to 0.5 --> 24kHz
		/// 	3. Goes back to 1.0 --> 48kHz (default)
		/// 	4. Goes to 1.75 --> 44.1kHz
		/// 	
		/// So depending on game requirements (need higher or lower pitches) can do for example 1.5 and 1.781797 to have them BOTH as 44.1kHz.
		public void setPitch(string soundName, float pitch)
		{
			// Pitch applies to SFX only; MusicUnit has no rate setting.
			if(sounds_.ContainsKey(soundName))
				sounds_[soundName].setPitch(pitch);
			else if(musics_.ContainsKey(soundName))
				Console.WriteLine("Error: Tried to change the pitch of " + soundName + ", which is music.");
			else
				Console.WriteLine("Error: tried to change the pitch of " + soundName + ", which doesn't exist.");
		}

		/// <summary>Play a music track, doesn't loop - wraps function below</summary>
		public void playMusic(string musicName) { playMusic(musicName, false); }

		/// <summary>Plays a music track, loop or not</summary>
		public void playMusic(string musicName, bool looped)
		{
			if(musics_.ContainsKey(musicName))
			{
				if(!musicMuted_)
				{
					// The previous BgmPlayer must be disposed first, because play overwrites
					// bgmPlayer_ through the ref.
					stopMusic();
					musics_[musicName].setLoop(looped);
					musics_[musicName].play(ref bgmPlayer_);
				}
				// The name is recorded even while muted. An unknown name leaves the current track
				// and musicPlaying_ unchanged.
				musicPlaying_ = musicName;
			}
		}

		/// <summary>Pauses the current musicPlaying</summary>
		public void pauseMusic()
		{
			// bgmPlayer_ is null while music is muted or before anything has played, so both
			// checks are needed.
			if(!(musicPlaying_ == "") && !(bgmPlayer_ == null))
				bgmPlayer_.Pause();
		}

		/// <summary>Resumes the current musicPlaying</summary>
		public void resumeMusic()
		{
			if(!(musicPlaying_ == "") && !(bgmPlayer_ == null))
				bgmPlayer_.Resume();
		}

		/// <summary>Stops the current musicPlaying</summary>
		public void stopMusic()
		{
			// With no live player, musicPlaying_ is kept, which is how a muted track is
			// remembered.
			if(!(musicPlaying_ == "") && !(bgmPlayer_ == null))
			{
				bgmPlayer_.Stop();
				bgmPlayer_.Dispose();
				bgmPlayer_ = null;
				musicPlaying_ = "";
			}
		}

		/// <summary>Places all (sound and music) audio into a suspended state.</summary>
		public void suspendAudio()
		{
		}

		/// <summary>Returns all (sound and music) audio from its suspension.</summary>
		public void resumeAudio()
		{
		}

		/// <summary>Adds a sound to the map</summary>
		private void addSound(String soundName, int priority, float amplitude)
		{
			// For example, "Boost" loads "/Application/galdanix_data/Audio/Boost.wav". A file that
			// fails to load is left out of the map, so later calls with that name do nothing or
			// print an error.
			SoundUnit unit = new SoundUnit(audioDataPath + soundName + ".wav");
			if(unit.good())
			{
				unit.setAmplitude(amplitude);
				sounds_.Add(soundName, unit);
			}
		}

		/// <summary>Adds a music track for looping in the background</summary>
		private void addMusic(String soundName, int priority, float amplitude)
		{
			MusicUnit unit = new MusicUnit(audioDataPath + soundName + ".mp3");
			if(unit.good())
			{
				unit.setAmplitude(amplitude);
				// Dictionary.Add throws if the same name is added twice.
				musics_.Add(soundName, unit);
			}
		}

		/// <summary>
		/// Holds the loaded Bgm plus its loop and volume settings. Each play creates a new
		/// BgmPlayer that the caller then owns and must dispose.
		/// </summary>
		public class MusicUnit : IDisposable
		{
			private Bgm music_;
			private bool looping_ = false;
			private float amplitude_ = 1.0f;
			private bool good_ = false;

			///<summary>Create the Music Unit</summary>
			public MusicUnit(string fileName)
			{
				// If loading fails, good_ stays false and every method becomes a no-op.
				try {
					music_ = new Bgm(fileName);
				} catch {
					Console.WriteLine("No such sound file " + fileName);
					return;
				}
				good_ = true;
			}

			///<summary>Dispose of the music</summary>
			public void Dispose() { if(good()) { music_.Dispose(); } }

			/// <summary>Returns whether the MusicUnit is all good or not</summary>
			public bool good() { return good_; }

			/// <summary>Play the music</summary>
			public void play(ref BgmPlayer bgmPlayer)
			{
				if(good_)
				{
					// Volume and loop are applied to each new player, so changes take effect on
					// the next play, not on the one already running.
					bgmPlayer = music_.CreatePlayer();
					bgmPlayer.Loop = looping_;
					bgmPlayer.Volume = amplitude_;
					bgmPlayer.Play();
				}
			}

			/// <summary>Set whether the music loops or not</summary>
			public void setLoop(bool loopFlag) { if(good_) looping_ = loopFlag; }
			
			/// <summary>Set the amplitude of the music - think of it like volume</summary>
			public void setAmplitude(float amplitude) { if(good_) amplitude_ = amplitude; }
		}

		/// <summary>
		/// One SoundPlayer is created at load time and reused for every play of this sound.
		/// </summary>
		public class SoundUnit : IDisposable
		{
			private Sound sound_;
			private SoundPlayer soundPlayer_;
			private bool good_ = false;

			///<summary>Create the Sound Unit</summary>
			public SoundUnit(string fileName)
			{
				try {
					sound_ = new Sound(fileName);
				} catch {
					Console.WriteLine("No such sound file " + fileName);
					return;				
				}
				good_ = true;
				// The player is only created after the Sound loaded, which is the case whenever
				// good_ is true.
				soundPlayer_ = sound_.CreatePlayer();
			}

			///<summary>Dispose of the sound - Kills it if it's playing</summary>
			public void Dispose()
			{
				if(good())
				{
					// The player is stopped before its Sound is disposed.
					stop();
					sound_.Dispose();
				}
			}
			/// <summary>Returns whether the SoundUnit is all good or not</summary>
			public bool good() { return good_; }

			/// <summary>Play the sound</summary>
			public void play() { if(good_) soundPlayer_.Play(); }

			/// <summary>Stops the sound that is playing</summary>
			public void stop() { if(good_) soundPlayer_.Stop(); }

			/// <summary>Set whether the sound loops or not</summary>
			public void setLoop(bool loopFlag) { if(good_) soundPlayer_.Loop = loopFlag; }
			
			/// <summary>Set the amplitude of the sound - think of it like volume</summary>
			public void setAmplitude(float amplitude) { if(good_) soundPlayer_.Volume = amplitude; }
			
			/// <summary>Set the pitch of the sound</summary>
			/// <param name="pitch">The pitch factor: 1 = normal, 2 = 2 times faster etc.; down to 0.1 I think... above 2 seems too silly so go to the top start where it goes back to 1</param>
			public void setPitch(float pitch) { if(good_) soundPlayer_.PlaybackRate = pitch; }
		}
	}

	public class Barrier : GameObject {

		public enum ColourType {NONE = 0x00, RED = 0x01, GREEN = 0x02, BLUE = 0x04, YELLOW = 0x08}; 

		private ColourType colour_ = ColourType.RED;

		public Barrier() {}

		public ColourType Colour
		{
			get { return colour_; }
			set { colour_ = value; }
		}

	}
}
