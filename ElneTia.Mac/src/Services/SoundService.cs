using System;
using System.Collections.Generic;

using AppKit;

using Foundation;

using ElneTia.Client;
using ElneTia.Client.Interfaces;

namespace ElneTia.Mac.Services
{
    public class SoundService : ISoundService, IDisposable
    {
        /// <summary>
        /// The sound cache.
        /// </summary>
        private readonly IDictionary<Sound, NSSound> _soundCache = new Dictionary<Sound, NSSound>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SoundService"/> class.
        /// </summary>
        public SoundService()
        {
            // Each sound is loaded once and reused. A duplicate key would make Dictionary.Add
            // throw.
            LoadSound(Sound.Up, "up.mp3");
            LoadSound(Sound.Down, "down.mp3");
            LoadSound(Sound.WorkoutText, "workouttextappearing.mp3");
        }

        /// <summary>
        /// Loads the sound URL.
        /// </summary>
        /// <param name="key">The key we will reference it with.</param>
        /// <param name="fileName">The sound file.</param>
        private void LoadSound(Sound key, string fileName)
        {
            // Splits on '.', so "up.mp3" becomes resource "Sounds/up" with type "mp3". A name
            // without a dot throws, and any text after a second dot is dropped.
            var tokens = fileName.Split('.');
            var sound = new NSSound(NSUrl.FromFilename(NSBundle.MainBundle.PathForResource($"Sounds/{tokens[0]}", $"{tokens[1]}")), false);
            _soundCache.Add(key, sound);
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        public void PlayAlertSound(Sound sound)
        {
            // Sounds that were never loaded are silently ignored.
            if (_soundCache.ContainsKey(sound))
            {
                AppDelegate.BeginInvokeOnMainThread(() =>
                {
                    // The volume is read from the current member each time, so a changed setting
                    // applies from the next play.
                    _soundCache[sound].Volume = (float) AppDelegate.Accessor.Get<IMemberService>().CurrentMember.IntervalBeepVolume;
                    _soundCache[sound].Play();
                });
            }
        }

        public void PlaySystemSound(string url)
        {
        }
    }
}
