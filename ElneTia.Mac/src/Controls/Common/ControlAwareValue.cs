using System.Collections.Generic;

namespace ElneTia.Mac.Controls.Common
{
    /// <summary>
    /// Stores one value per ControlState and falls back to another state's value when a state has
    /// no value of its own.
    /// </summary>
    public class ControlAwareValue<T>
    {
        private readonly IDictionary<ControlState, T> _values  = new Dictionary<ControlState,T>(new ControlStateEqualityComparer());
        public ControlAwareValue()
        {
        }

        public ControlAwareValue(T normal)
        {
            // This constructor stores the value as given, even null. The indexer would remove the
            // key instead.
            _values[ControlState.Normal] = normal;
        }

        public bool HasValueFor(ControlState controlState)
        {
            return _values.ContainsKey(controlState);
        }

        public virtual T this[ControlState controlState]
        {
            get
            {
                T t;
                t = default(T);
                // Fallback order: an exact match, then Disabled (only when Background is asked
                // for), then Normal. For example, with only Normal and Disabled set, Background
                // returns the Disabled value and MouseOver returns the Normal value. If nothing
                // matches, the result is default(T).
                if ((object)_values != null && !_values.TryGetValue(controlState, out t))
                {
                    if (controlState == ControlState.Background)
                    {
                        if (_values.TryGetValue(ControlState.Disabled, out t))
                        {
                            return t;
                        }
                    }
                    if (controlState != ControlState.Normal)
                    {
                        _values.TryGetValue(ControlState.Normal, out t);
                    }
                }
                return t;
            }
            set
            {
                // Assigning null removes the entry, so HasValueFor then reports false for that
                // state.
                if ((object)value == null)
                {
                    _values.Remove(controlState);
                    return;
                }
                _values[controlState] = value;
            }
        }
    }
}
