// Stand-in for AVFoundation.AVPlayerItem: an asset's playback state. The stand-in decodes no media; the duration is
// unknown (zero) until the item loads, when it is read from the file's movie header (MP4/QuickTime "mvhd") and a
// "duration" observer is told on the main loop.
using System;
using System.IO;
using CoreMedia;
using Foundation;

namespace AVFoundation
{
	public class AVPlayerItem : NSObject
	{
		CMTime duration = new CMTime(0, 1);

		public AVPlayerItem(AVAsset asset)
		{
			Asset = asset;
		}

		internal AVAsset Asset { get; }

		public CMTime Duration => duration;

		/// <summary>Where playback is, moved by the player.</summary>
		internal CMTime CurrentTime { get; set; } = new CMTime(0, 1);

		public override IDisposable AddObserver(string key, NSKeyValueObservingOptions options, Action<NSObservedChange> observer)
		{
			var observing = true;
			if (key == "duration")
				MainLoop.Post(() =>
				{
					var loaded = ReadDuration(Asset.Url.Path);
					if (loaded.Value == duration.Value && loaded.TimeScale == duration.TimeScale)
						return;
					duration = loaded;
					if (observing)
						observer(new NSObservedChange());
				});
			return new Observation(() => observing = false);
		}

		static CMTime ReadDuration(string path)
		{
			if (!File.Exists(path))
				return new CMTime(0, 1);
			using var reader = new BinaryReader(File.OpenRead(path));
			return FindHeader(reader, reader.BaseStream.Length) ?? new CMTime(0, 1);
		}

		/// <summary>Walks the boxes to moov/mvhd: version, flags, two dates, time scale, duration.</summary>
		static CMTime? FindHeader(BinaryReader reader, long end)
		{
			while (reader.BaseStream.Position + 8 <= end)
			{
				var start = reader.BaseStream.Position;
				long size = ReadUInt32(reader);
				var type = System.Text.Encoding.ASCII.GetString(reader.ReadBytes(4));
				if (size == 1)
					size = (long) ReadUInt64(reader);
				if (size < 8)
					return null;
				if (type == "moov")
					return FindHeader(reader, start + size);
				if (type == "mvhd")
				{
					var version = reader.ReadByte();
					reader.ReadBytes(3 + (version == 1 ? 16 : 8));
					var scale = (int) ReadUInt32(reader);
					var length = version == 1 ? (long) ReadUInt64(reader) : ReadUInt32(reader);
					return new CMTime(length, scale);
				}
				reader.BaseStream.Position = start + size;
			}
			return null;
		}

		static uint ReadUInt32(BinaryReader reader)
		{
			var b = reader.ReadBytes(4);
			return (uint) (b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
		}

		static ulong ReadUInt64(BinaryReader reader) => (ulong) ReadUInt32(reader) << 32 | ReadUInt32(reader);

		sealed class Observation : IDisposable
		{
			readonly Action end;

			public Observation(Action end) => this.end = end;

			public void Dispose() => end();
		}
	}
}
