// Stand-in for the OneWayBind forms of older ReactiveUI releases: one took a fallback value
// before the conversion hint and the converter, one took the converter right after the view
// property. ReactiveUI 20 dropped the first and takes that argument of the second as the
// conversion hint; these forms hand the binding on to ReactiveUI 20's OneWayBind with the converter
// as its converter override.
using System;
using System.Linq.Expressions;

namespace ReactiveUI
{
    public static class OneWayBindLegacyMixins
    {
        /// <summary>
        /// fallbackValue was the value shown while the view model's property chain is null;
        /// ReactiveUI 20 has no such value, so it is not used (the callers pass null).
        /// </summary>
        public static IReactiveBinding<TView, TVProp> OneWayBind<TViewModel, TView, TVMProp, TVProp>(
            this TView view,
            TViewModel viewModel,
            Expression<Func<TViewModel, TVMProp>> vmProperty,
            Expression<Func<TView, TVProp>> viewProperty,
            Func<TVProp> fallbackValue,
            object conversionHint,
            IBindingTypeConverter vmToViewConverterOverride)
            where TViewModel : class
            where TView : class, IViewFor
        {
            return PropertyBindingMixins.OneWayBind(view, viewModel, vmProperty, viewProperty, conversionHint, vmToViewConverterOverride);
        }

        /// <summary>
        /// The converter given right after the view property, applied whatever ReactiveUI 20 would
        /// look up for the type pair.
        /// </summary>
        public static IReactiveBinding<TView, TVProp> OneWayBind<TViewModel, TView, TVMProp, TVProp>(
            this TView view,
            TViewModel viewModel,
            Expression<Func<TViewModel, TVMProp>> vmProperty,
            Expression<Func<TView, TVProp>> viewProperty,
            IBindingTypeConverter vmToViewConverterOverride)
            where TViewModel : class
            where TView : class, IViewFor
        {
            return PropertyBindingMixins.OneWayBind(view, viewModel, vmProperty, viewProperty, null, vmToViewConverterOverride);
        }
    }
}
