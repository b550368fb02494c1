/*
 * Adapts a single Func<TFrom, TTo> into a ReactiveUI binding type converter: TryConvert casts the
 * source to TFrom and returns the delegate's result.
 */
using Splat;
using System;
using ReactiveUI;

namespace ElneTia.Mac
{
    public class DelegateBindingTypeConverter<TFrom, TTo> : IBindingTypeConverter, IEnableLogger
    {
        public DelegateBindingTypeConverter(Func<TFrom, TTo> @delegate)
        {
            if (@delegate == null)
                throw new ArgumentNullException("delegate");

            this.Delegate = @delegate;
        }

        /// <summary>
        /// The setter is protected, so derived converters can replace the delegate after
        /// construction; the constructor rejects null.
        /// </summary>
        public Func<TFrom, TTo> Delegate { get; protected set; }

        /// <summary>
        /// Returns the same nonzero affinity for every type pair, so ReactiveUI treats this
        /// converter as usable for any conversion, ranked below any converter that scores higher.
        /// </summary>
        public int GetAffinityForObjects(Type fromType, Type toType)
        {
            return 1;
        }

        /// <summary>
        /// Throws rather than returning false when toType cannot hold a TTo, e.g. TTo string with
        /// toType object passes but toType int throws; a from value that is not a TFrom makes the
        /// cast throw as well.
        /// </summary>
        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            if (!toType.IsAssignableFrom(typeof(TTo)))
            {
                throw new ArgumentException(
                    String.Format("Cannot converter from '{0}' to '{1}'", typeof(TTo), toType), "toType");
            }

            result = Delegate((TFrom)from);
            return true;
        }
    }
}
