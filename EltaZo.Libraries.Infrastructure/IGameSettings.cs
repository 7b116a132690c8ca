/*
 * Defines the contract for persistent player settings: volumes, nickname, server address, display
 * mode, window size, play counters and per-level completion, plus Save and GetPath. The System
 * import supplies the Action delegate type used by the four change events. Those events carry no
 * arguments, so a handler must read the new value back from the matching property.
 */
using System;

namespace EltaZo.Libraries.Infrastructure
{
    public interface IGameSettings
    {
        int DeathMatchBestStage { get; set; }

        string ServerUrl { get; set; }

        GroundWidthMode GroundWidthMode { get; set; }

        long FirstPlayedDay { get; set; }

        string Nickname { get; set; }

        int SoundEffectsVolume { get; set; }

        int MusicVolume { get; set; }

        int PlayedGamesCount { get; set; }

        bool ShowGamePlayTips { get; set;}
        bool GameRated { get; set;}

        bool AnimatedMapFlip { get; set;}
        int GroundWidthValue { get; set; }
        int GetLevelCompletion(int level);

        void SetLevelCompletion(int level, int completion);

        int UiZoomFactor { get; set; }

        bool FullScreen { get; set; }

        int WindowSizeX { get; set; }

        int WindowSizeY { get; set; }

        event Action MusicVolumeChanged;

        event Action SoundEffectVolumeChanged;

        event Action UiZoomFactorChanged;

        event Action NicknameChanged;

        string GetPath();

        void Save();
    }
}
