/*
 * Caches fonts under a name_size key in two dictionaries: one holds NSFont objects found by name
 * and the other holds CTFont objects built through Core Text. FromName checks the NSFont cache
 * first, then the CTFont cache, then asks AppKit. Only when AppKit returns null does it call
 * LoadCTFont, store that result and convert it to an NSFont.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using AppKit;
using CoreText;
using Foundation;

namespace ElneTia.Mac.PaintCode
{
	public static class FontManager
	{
		private static readonly Dictionary<string, NSFont> _NSFontCache = new Dictionary<string, NSFont>();
		private static readonly Dictionary<string, CTFont> _CTFontCache = new Dictionary<string, CTFont>();


		public static void PrintCachedFonts()
		{
			var keys = _NSFontCache.Keys.Concat(_CTFontCache.Keys);
			foreach (var key in keys)
			{
				Debug.WriteLine(key);
			}
		}

		public static NSFont FromName(string name, nfloat size)
		{
			string key = MakeCacheKey(name, size);

			NSFont nsFont;
			if (_NSFontCache.TryGetValue(key, out nsFont))
				return nsFont;

			CTFont ctFont;
			if (_CTFontCache.TryGetValue(key, out ctFont))
				return (NSFont)NSObject.FromObject(ctFont);

			nsFont = NSFont.FromFontName(name, size);
			if (nsFont != null)
			{
				_NSFontCache[key] = nsFont;
				return nsFont;
			}

			ctFont = LoadCTFont(name, (float)size);

			// assume it succeeds even if the original fontname is invalid, because our fallback is sane
			_CTFontCache[key] = ctFont;

			return (NSFont)NSObject.FromObject(ctFont);
		}

		public static CTFont LoadCTFont(string name, float size)
		{
			if (name == null)
			{
				// A null name is replaced before the key is built, so every null request shares
				// the cache entry of this name.
				name = "SFUIDisplay-Regular";
			}

			string key = MakeCacheKey(name, size);

			CTFont ct;
			if (_CTFontCache.TryGetValue(key, out ct))
				return ct;

			ct = new CTFont(name, size);

			_CTFontCache[key] = ct;

			return ct;
		}

		static string MakeCacheKey(string name, nfloat size)
		{
			// For example, "Helvetica" at size 12 gives the key "Helvetica_12".
			return $"{name}_{size}";
		}
	}
}
