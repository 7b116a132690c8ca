using System;

namespace EltaZo.Libraries.Data.Interfaces
{
	/// <summary>
	/// Interface for playing music.
	/// </summary>
	public interface IMusicPlayer
	{
		/// <summary>
		/// Starts or resumes playback.
		/// </summary>
		void Play(string name, Action turnMusicOff);

		/// <summary>
		/// Pause holds the playback, and Resume continues it.
		/// </summary>
		void Pause();

		void Stop();
		void Resume();

		/// <summary>
		/// Set the music volume (0 - 100).
		/// </summary>
		float Volume { get; set; }
	}
}
