/*
 * AudioTrackPlayer keeps named tracks that record the last clip and loop flag set on each, and it
 * logs every play. MusicPlayer reads the music track so that it can skip replaying the clip
 * already set. Init must run before any GetTrack or Play, because a lookup of an absent track name
 * throws.
 */
using System.Collections.Generic;

namespace Dravonix.Unity
{
    /// <summary>
    /// The game's sound tracks (music, sound).
    /// </summary>
    public class AudioTrackPlayer : Bean<AudioTrackPlayer>
    {
        public class Track
        {
            public string clip;
            public bool loop;
        }

        private readonly Dictionary<string, Track> tracks = new Dictionary<string, Track>();

        public void Init()
        {
            // Clearing first means a repeated Init drops the clips set so far.
            tracks.Clear();
            tracks["music"] = new Track();
            tracks["sound"] = new Track();
        }

        public Track GetTrack(string name)
        {
            // A name other than "music" or "sound" throws KeyNotFoundException.
            return tracks[name];
        }

        public void Play(string track, string clip, bool loop)
        {
            Track t = GetTrack(track);
            t.clip = clip;
            t.loop = loop;
            LogMan.Verbose("Audio {0}: {1}", track, clip);
        }

        /// <summary>
        /// Plays the sound once on the sound track.
        /// </summary>
        public void Play(string sound)
        {
            Play("sound", sound, false);
        }
    }

    public class MusicPlayer : Bean<MusicPlayer>
    {
        /// <summary>
        /// Plays the music, unless it plays already.
        /// </summary>
        public void PlayMusic(string music, bool loop)
        {
            AudioTrackPlayer.Track track = Bean<AudioTrackPlayer>.Instance.GetTrack("music");
            // Only the clip name is compared. The same clip asked for with a different loop flag
            // is not replayed, and the old loop flag stays.
            if (track.clip != music)
            {
                Bean<AudioTrackPlayer>.Instance.Play("music", music, loop);
            }
        }
    }
}
