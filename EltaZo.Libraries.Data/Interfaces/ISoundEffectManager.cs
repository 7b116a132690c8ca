namespace EltaZo.Libraries.Data.Interfaces
{
	/// <summary>
	/// Interface for playing sound effects.
	/// </summary>
	public interface ISoundEffectManager
	{
		/// <summary>
		/// Loads a sound and puts it in cache for playback.
		/// </summary>
		/// <param name="name"></param>
		void Play(string name);

		/// <summary>
		/// Retrieves or sets whether sound effects are enabled.
		/// </summary>
		bool SoundEffectsEnabled { get; set; }

		/// <summary>
		///  Retrieves or sets the master volume scaling 0-100% for this <see cref="T:Microsoft.Xna.Framework.Audio.SoundEffectInstance" />. This is the master gain for the sound effect. Set to <see cref="P:Microsoft.Xna.Framework.Audio.SoundEffect.MasterVolume" /> by default.
		/// </summary>
		int Volume { get; set; }

		/// <summary>
		/// Retrieves or sets the layer of the current game object.
		/// </summary>
		int CurrentLayer { get; set; }
	}
}
