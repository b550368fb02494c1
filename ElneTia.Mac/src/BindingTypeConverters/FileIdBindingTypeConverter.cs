/*
 * Turns a binding value that is an IFileId into an NSImage by reading the file's bytes from an
 * IFileStore, and otherwise yields DefaultImage. Both public TryConvert overloads and LoadImage
 * funnel into the private TryConvert, which returns true on every path, so a conversion through
 * this class never reports failure. Its result is either the freshly built image or DefaultImage,
 * which may be null. The file store is looked up on first use and then reused by the same
 * instance.
 */
using System;
using System.Globalization;
using System.Linq;
using AppKit;
using Foundation;
using ReactiveUI;
using Splat;
using ElneTia.Interfaces;

namespace ElneTia.Mac.BindingTypeConverters
{
    public class FileIdBindingTypeConverter : IBindingTypeConverter, IEnableLogger
    {
        /// <summary>
        /// Built with the parameterless constructor, so it has no decode height and no default
        /// image; a missing or unreadable file converts to null.
        /// </summary>
        public static readonly FileIdBindingTypeConverter Instance = new FileIdBindingTypeConverter();

        private readonly int? _decodePixelHeight;
        private IFileStore _fileStore;

        public FileIdBindingTypeConverter()
        {

        }

        /// <summary>
        /// A null URI, or a URI the NSImage constructor throws on, leaves DefaultImage null rather
        /// than failing construction.
        /// </summary>
        public FileIdBindingTypeConverter(int decodePixelHeight, Uri defaultImageUri) : this(decodePixelHeight)
        {
            if (null == defaultImageUri)
                return;

            try
            {
                DefaultImage = new NSImage((NSUrl)defaultImageUri);
            }
            catch (Exception)
            {
            }
        }

        public FileIdBindingTypeConverter(int decodePixelHeight)
        {
            _decodePixelHeight = decodePixelHeight;
        }

        public NSImage DefaultImage { get; }

        /// <summary>
        /// Resolved through AppDelegate.Accessor on first access and cached in the field for later
        /// calls.
        /// </summary>
        public IFileStore FileStore => _fileStore ?? (_fileStore = AppDelegate.Accessor.Get<IFileStore>());

        public int GetAffinityForObjects(Type fromType, Type toType)
        {
            // Returns 1 for any pair of types without inspecting either.
            return 1;
        }

        public virtual bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            return TryConvert(from, out result, _decodePixelHeight);
        }

        /// <summary>
        /// Only a positive integer parameter, parsed with the invariant culture, becomes the
        /// height; "48" gives 48, while "0", "-5" or "abc" give null. A null result here does not
        /// fall back to the constructor's height.
        /// </summary>
        public virtual bool TryConvert(object from, Type toType, object conversionHint, out object result, object parameter)
        {
            int? height = null;
            if (parameter != null
                && int.TryParse(parameter.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue)
                && parsedValue > 0)
            {
                height = parsedValue;
            }

            return TryConvert(from, out result, height);
        }

        public virtual NSImage LoadImage(IFileId fileId, int? height = null)
        {
            // The null branch below is only reached if the conversion reports failure.
            if (TryConvert(fileId, typeof(NSImage), null, out var result, height))
                return result as NSImage;

            return null;
        }

        bool TryConvert(object from, out object result, int? height)
        {
            // Set first so that every early return hands back the default image.
            result = DefaultImage;

            if (!(from is IFileId fileId))
                return true;

            if (!FileStore.FileExists(fileId))
                return true;

            var fileId_bytes = FileStore.ReadArray(fileId);
            // A null or empty byte array is treated like a missing file.
            if (null == fileId_bytes || !fileId_bytes.Any())
                return true;

            var image = new NSImage(NSData.FromArray(fileId_bytes));
            result = image;
            return true;
        }
    }
}
