// Stand-in for Cirrious FluentLayout's FluentLayout: one constraint under construction (first item,
// relation, second item, multiplier, constant, priority), or a group of them, turned into
// NSLayoutConstraints on demand.
using System.Linq;
using AppKit;

namespace Cirrious.FluentLayouts.Touch
{
    public class FluentLayout
    {
        readonly FluentLayout[] _parts;

        readonly NSView _view;
        readonly NSLayoutAttribute _attribute;
        NSLayoutRelation _relation;
        NSView _secondItem;
        NSLayoutAttribute _secondAttribute = NSLayoutAttribute.NoAttribute;
        float _multiplier = 1;
        float _constant;
        float? _priority;
        string _identifier;

        public FluentLayout(NSView view, NSLayoutAttribute attribute, NSLayoutRelation relation, float constant)
        {
            _view = view;
            _attribute = attribute;
            _relation = relation;
            _constant = constant;
        }

        /// <summary>
        /// A layout standing for several constraints, e.g. all four edges of a view.
        /// </summary>
        public FluentLayout(params FluentLayout[] parts)
        {
            _parts = parts;
        }

        public FluentLayout LeftOf(NSView view) => SetSecondItem(view, NSLayoutAttribute.Left);
        public FluentLayout RightOf(NSView view) => SetSecondItem(view, NSLayoutAttribute.Right);
        public FluentLayout TopOf(NSView view) => SetSecondItem(view, NSLayoutAttribute.Top);
        public FluentLayout BottomOf(NSView view) => SetSecondItem(view, NSLayoutAttribute.Bottom);
        public FluentLayout WidthOf(NSView view) => SetSecondItem(view, NSLayoutAttribute.Width);
        public FluentLayout HeightOf(NSView view) => SetSecondItem(view, NSLayoutAttribute.Height);
        public FluentLayout CenterXOf(NSView view) => SetSecondItem(view, NSLayoutAttribute.CenterX);
        public FluentLayout CenterYOf(NSView view) => SetSecondItem(view, NSLayoutAttribute.CenterY);
        public FluentLayout BaselineOf(NSView view) => SetSecondItem(view, NSLayoutAttribute.Baseline);

        /// <summary>
        /// A second call here just replaces the second item and attribute, unlike Cirrious
        /// FluentLayout, which throws when the second item of a layout has already been set.
        /// </summary>
        FluentLayout SetSecondItem(NSView view, NSLayoutAttribute attribute)
        {
            _secondItem = view;
            _secondAttribute = attribute;
            return this;
        }

        /// <summary>
        /// Turns the relation into "at most", with this constant.
        /// </summary>
        public FluentLayout LessThanOrEqualTo(float constant)
        {
            _relation = NSLayoutRelation.LessThanOrEqual;
            _constant = constant;
            return this;
        }

        public FluentLayout Plus(float delta)
        {
            _constant += delta;
            return this;
        }

        public FluentLayout Minus(float delta)
        {
            _constant -= delta;
            return this;
        }

        public FluentLayout WithMultiplier(float multiplier)
        {
            _multiplier = multiplier;
            return this;
        }

        public FluentLayout SetPriority(float priority)
        {
            _priority = priority;
            return this;
        }

        public FluentLayout SetPriority(NSLayoutPriority priority)
        {
            return SetPriority((float)priority);
        }

        /// <summary>
        /// Names the constraint through its Identifier so it can be found later.
        /// </summary>
        public FluentLayout Labeled(string identifier)
        {
            _identifier = identifier;
            return this;
        }

        public NSLayoutConstraint[] ToLayoutConstraints()
        {
            if (_parts != null)
            {
                return _parts.SelectMany(p => p.ToLayoutConstraints()).ToArray();
            }

            var constraint = NSLayoutConstraint.Create(_view, _attribute, _relation, _secondItem, _secondAttribute, _multiplier, _constant);
            if (_priority.HasValue)
            {
                constraint.Priority = _priority.Value;
            }
            constraint.Identifier = _identifier;
            return new[] { constraint };
        }
    }
}
