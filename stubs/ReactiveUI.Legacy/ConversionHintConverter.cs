// Stand-in for how older ReactiveUI releases applied a converter that bindings pass positionally
// after the view property. ReactiveUI 20 takes that argument as the conversion hint and looks the
// converter up by type instead; registered for that look-up, this one applies a converter given
// as hint for the type pairs nothing else converts.
using System;

namespace ReactiveUI
{
    public sealed class ConversionHintConverter : IBindingTypeConverter
    {
        public int GetAffinityForObjects(Type fromType, Type toType) => 1;

        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            if (conversionHint is IBindingTypeConverter converter)
                return converter.TryConvert(from, toType, null, out result);
            result = null;
            return false;
        }
    }
}
