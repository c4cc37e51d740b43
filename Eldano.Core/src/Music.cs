/*
 * Plays a shuffled playlist through a WPF MediaPlayer. Files that exist are kept as full-path
 * URIs, and each Play jumps to a random other track. The end or failure of a track starts another,
 * so playback keeps going until Stop or Pause.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows;
using System.IO;

namespace Eldano.Core
{
    enum MediaPlayerStates { Playing, Paused, Stopped, Empty }
	public class MusicPlayer
    {
		public MusicPlayer(List<string> files)
        {
			for (int i = 0; i < files.Count; i++)
                if (File.Exists(Path.GetFullPath(files[i])))
					playList.Add(new Uri(Path.GetFullPath(files[i])));
			if (playList.Count != 0)
				currentFile = rng.Next(0, playList.Count);

			mp.MediaEnded += new EventHandler(MediaEnded);
			mp.MediaFailed += new EventHandler<ExceptionEventArgs>(MediaFailed);

		}

		public void Play()
        {
			if (playList.Count == 0)
				return;
			if (playList.Count != 1)
				currentFile = (currentFile + rng.Next(1, playList.Count)) % playList.Count;
			mp.Stop();
			mp.Open(playList[currentFile]);
			mp.Play();
			mpState = MediaPlayerStates.Playing;
		}

		public void Stop()
        {
			mp.Stop();
			mpState = MediaPlayerStates.Stopped;
		}

		/// <summary>
		/// Toggles; from Stopped or Empty this starts playback instead of pausing, and from Empty
		/// it first opens a file, as Play does.
		/// </summary>
		public void Pause()
        {
			if (mpState == MediaPlayerStates.Playing)
            {
				mp.Pause();
				mpState = MediaPlayerStates.Paused;
			}
			else if (mpState == MediaPlayerStates.Empty)
				Play();
			else
            {
				mp.Play();
				mpState = MediaPlayerStates.Playing;
			}
		}

		void MediaEnded(object sender, EventArgs e)
        {
			Play();
		}

		void MediaFailed(object sender, ExceptionEventArgs e)
        {
			// Setting index 0 for a single remaining track matters because Play does not move the
			// index then. With more tracks, the modulo in Play brings an index past the end back
			// in range.
			playList.RemoveAt(currentFile);
			if (playList.Count == 1)
				currentFile = 0;
			Play();
		}

		int currentFile;
		List<Uri> playList = new List<Uri>();
		MediaPlayer mp = new MediaPlayer();
		MediaPlayerStates mpState = MediaPlayerStates.Empty;
		Random rng = new Random();
    }
}
