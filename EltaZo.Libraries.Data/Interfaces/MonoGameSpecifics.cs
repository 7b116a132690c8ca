/*
 * Bundles the seven audio, view, input and settings services into one holder filled once by the
 * constructor. Each property is get-only, so swapping a service means building a new instance. The
 * arguments are stored as given, with no null checks.
 */
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.Data.Interfaces
{
	public class MonoGameSpecifics
	{
		public MonoGameSpecifics(IMusicPlayer musicPlayer, ISoundEffectManager soundEffectManager, IViewPort viewPort, IKeyboard keyboard, IGameSettings gameSettings, ITouchPanel touchPanel, IMouse mouse)
		{
			MusicPlayer = musicPlayer;
			SoundEffectManager = soundEffectManager;
			ViewPort = viewPort;
			Keyboard = keyboard;
			GameSettings = gameSettings;
			TouchPanel = touchPanel;
			Mouse = mouse;
		}

		public IMusicPlayer MusicPlayer { get; }

		public ISoundEffectManager SoundEffectManager { get; }

		public IViewPort ViewPort { get; }

		public IKeyboard Keyboard { get; }

		public IGameSettings GameSettings { get; }

		public ITouchPanel TouchPanel { get; }

		public IMouse Mouse { get; }
	}
}
