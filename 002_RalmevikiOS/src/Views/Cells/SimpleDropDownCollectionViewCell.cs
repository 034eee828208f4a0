/*
 * Shows a form field in a collection view, with a title, a FormatTextField entry, a chevron and an
 * action button. It is driven by a SimpleDropDownCellViewModel whose Model holds the value,
 * placeholder, validity, required flag and state style. ApplyBindings binds the field's text,
 * delegate, placeholder, validity and editing events. Through converters, it also makes the
 * field's visibility and the title's top constraint follow Model.Value. It then calls
 * SetPlaceHolderAttributedText and SetStateStyle to style the placeholder and container from the
 * current model. The PlaceHolderText and StateStyle setters act as binding targets that restyle
 * the field whenever those model values change.
 */
#region

using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Lang;
using Ralmevik.iOS.Services;
using Ralmevik.iOS.Views.Base;
using ObjCRuntime;
using UIKit;
using UIView = UIKit.UIView;

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(SimpleDropDownCollectionViewCell))]
public class SimpleDropDownCollectionViewCell : BaseCollectionViewCell
{
    #region Properties

    [Outlet]
    UIButton ActionButton { get; set; }

    [Outlet]
    UIImageView ChevronView { get; set; }

    [Outlet]
    UIView ContentView { get; set; }

    [Outlet]
    FormatTextField EntryTextField { get; set; }

    [Outlet]
    UILabel TitleLabel { get; set; }

    [Outlet]
    UIView TitleView { get; set; }

    [Outlet]
    NSLayoutConstraint TitleViewTopContraint { get; set; }

    #endregion

    #region Other Properties

    #region Public Properties

    /// <summary>
    /// This property is write-only. Each placeholder string becomes an attributed placeholder in
    /// MontserratBlack at 13 pt, coloured with the field's tint colour.
    /// </summary>
    public string PlaceHolderText
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => EntryTextField.AttributedPlaceholder = new NSAttributedString(value,
            font: UIFont.FromName(FontService.MontserratBlack.FontName, 13),
            foregroundColor: EntryTextField.TintColor
        );
    }

    /// <summary>
    /// Passes the style to the text field, then reapplies the container theme through
    /// SetStateStyle.
    /// </summary>
    public StateStyle StateStyle
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            EntryTextField.StateStyle = value;
            SetStateStyle();
        }
    }

    #endregion

    #endregion

    #region Construction

    [MethodImpl(MethodImplOptions.NoInlining)]
    static SimpleDropDownCollectionViewCell()
    {
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Setup()
    {
        // The base cell's bottom round element is switched off for this cell.
        HasBottomRoundElement = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SetPlaceHolderAttributedText()
    {
        // If the view model is not a SimpleDropDownCellViewModel, the method returns and the
        // current placeholder is left untouched.
        if (ViewModel is not SimpleDropDownCellViewModel vm)
            return;
        var fieldData = vm.Model;
        // A null placeholder becomes empty text, so a required field with no placeholder shows
        // only the red " *".
        var attributedText = new NSMutableAttributedString(fieldData.PlaceHolder ?? string.Empty, font: UIFont.FromName(FontService.MontserratRegular.FontName, 11));
        // A required field gets a red " *" in the same 11 pt font. For example, a placeholder of
        // "City" shows as "City *" with the star in red.
        if (fieldData.IsRequired)
            attributedText.Append(new NSMutableAttributedString(" *", font: UIFont.FromName(FontService.MontserratRegular.FontName, 11), foregroundColor: UIColor.Red));

        EntryTextField.AttributedPlaceholder = attributedText;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SetStateStyle()
    {
        // The content view always gets the themed container style with the dark-mode flag set to
        // true.
        ContentView.SetThemedContainerDarkMode(true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        this
            .CreateInlineBinding(TitleLabel, view => view.Text, viewModel => viewModel.Header)
            .CreateInlineBinding(EntryTextField, field => field.Text, viewModel => viewModel.Model.Value)
            .CreateInlineBinding(EntryTextField, field => field.WeakDelegate, viewModel => viewModel)
            .CreateInlineBinding(EntryTextField, field => field.PlaceholderLabel.Text, viewModel => viewModel.Model.PlaceHolder)
            .CreateInlineBinding(EntryTextField, field => field.IsInvalid, viewModel => viewModel.Model.IsInvalid)
            .CreateInlineBinding(EntryTextField, edit => edit.EditingEventCommand, vm => vm, view => new EditCommandParameter(view, view.Text))
            .CreateInlineBinding(this, cell => cell.PlaceHolderText, viewModel => viewModel.Model.PlaceHolder)
            .CreateInlineBinding(this, cell => cell.StateStyle, viewModel => viewModel.Model.StateStyle)
            .CreateBinding(EntryTextField.WeakSelfHelper()).For(a => a.Hidden).To<SimpleDropDownCellViewModel>(viewModel => viewModel.Model.Value).WithConversion<WisHiddenValueConverter>()
            .CreateBinding(TitleViewTopContraint).For(a => a.Active)
            .To<SimpleDropDownCellViewModel>(viewModel => viewModel.Model.Value)
            .WithConversion<ValueLessConstraintry>()
            .Apply();
        // These calls run after Apply, so they override the placeholder and container styling the
        // bindings have just written. A later PlaceHolder change arrives only through the
        // PlaceHolderText setter.
        SetPlaceHolderAttributedText();
        SetStateStyle();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Action("DropdownButtonTapped:forEvent:")]
    void DropdownButtonTapped(UIButton sender, UIEvent @event)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void DoneButtonAction()
    {
        // EndEditing(true) makes the field resign first responder even if it would refuse, which
        // closes the keyboard.
        EntryTextField.EndEditing(true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
