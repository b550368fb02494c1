// Stand-in for the OneWayBind form of older ReactiveUI releases, which took a fallback value
// before the conversion hint and the converter. ReactiveUI 20 dropped that parameter; this form
// hands the binding on to ReactiveUI 20's OneWayBind.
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
    }
}
