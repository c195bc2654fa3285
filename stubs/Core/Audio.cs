// Stand-in for the PSM runtime (Sce.PlayStation.Core.Audio): Bgm, BgmPlayer, Sound, SoundPlayer as used by src/.
// No file is read and nothing is heard: players keep their state, and a BgmPlayer prints one line
// when it starts, stops, pauses or resumes ("[bgm] play <path> loop", "[bgm] stop <path>", ...).
using System;

namespace Sce.PlayStation.Core.Audio
{
	public class Bgm : IDisposable
	{
		private string path_;

		public Bgm(string filename)
		{
			path_ = filename;
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer(path_);
		}

		public void Dispose()
		{
		}
	}

	public class BgmPlayer : IDisposable
	{
		private enum PlayerState
		{
			Stopped,
			Playing,
			Paused
		}

		private string path_;
		private PlayerState state_ = PlayerState.Stopped;

		internal BgmPlayer(string path)
		{
			path_ = path;
			Volume = 1.0f;
		}

		public bool Loop { get; set; }

		public float Volume { get; set; }

		public void Play()
		{
			if (state_ == PlayerState.Playing)
				return;
			state_ = PlayerState.Playing;
			Console.WriteLine("[bgm] play " + path_ + (Loop ? " loop" : ""));
		}

		public void Stop()
		{
			if (state_ == PlayerState.Stopped)
				return;
			state_ = PlayerState.Stopped;
			Console.WriteLine("[bgm] stop " + path_);
		}

		public void Pause()
		{
			if (state_ != PlayerState.Playing)
				return;
			state_ = PlayerState.Paused;
			Console.WriteLine("[bgm] pause " + path_);
		}

		public void Resume()
		{
			if (state_ != PlayerState.Paused)
				return;
			state_ = PlayerState.Playing;
			Console.WriteLine("[bgm] resume " + path_);
		}

		// A player that is disposed while it plays stops.
		public void Dispose()
		{
			Stop();
		}
	}

	public class Sound : IDisposable
	{
		private string path_;

		public Sound(string filename)
		{
			path_ = filename;
		}

		public SoundPlayer CreatePlayer()
		{
			// The sound's path is not passed on, so every player is the same, while in PSM a
			// player plays its own sound.
			return new SoundPlayer();
		}

		public void Dispose()
		{
		}
	}

	public class SoundPlayer
	{
		private bool playing_ = false;

		internal SoundPlayer()
		{
			Volume = 1.0f;
			PlaybackRate = 1.0f;
		}

		public bool Loop { get; set; }

		public float Volume { get; set; }

		public float PlaybackRate { get; set; }

		public void Play()
		{
			playing_ = true;
		}

		public void Stop()
		{
			playing_ = false;
		}
	}
}
