/*
 * One-way binding that selects the state icon of an IconView from a WaterTestValueModel,
 * registered under the name "WaterTestValueModel".
 */
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    public class IconViewToWaterTestBinding : MvxConvertingTargetBinding<UIView, WaterTestValueModel>
    {
        public IconViewToWaterTestBinding(UIView target) : base(target)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {            
            registry.RegisterFactory(new MvxCustomBindingFactory<IconView>(
                nameof(WaterTestValueModel),
                (visible) => new IconViewToWaterTestBinding(visible)));
        }
        protected override void SetValueImpl(UIView target, WaterTestValueModel value)
        {
            if (target is IconView compoundView)
            {
                // The enum is converted through its integer value, so the two enums must share
                // numbers; for example, a ValueType whose value is 2 selects the ValueIconResource
                // whose value is 2.
                compoundView.StateValueIcon = (IconView.ValueIconResource)(int)value.ValueType;
                // Marks the view for redraw and lays it out at once, so the new icon appears
                // straight away.
                compoundView.SetNeedsDisplay();
                compoundView.LayoutIfNeeded();
            }
        }
    }
}
