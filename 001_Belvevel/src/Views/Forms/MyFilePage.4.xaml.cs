/*
 * Builds a list-cell template holding a padded, centered "Apply" button whose clicks go to
 * SaveButtonClicked and whose visibility follows the item's IsReadOnly through a converter. Style
 * and converter come from LookupResource, which checks the page's resources before the
 * application's and returns null if neither has the key.
 */
using System;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Belvevel.Views.Forms
{
    public partial class MyFilePage : ContentPage
    {
        /// <summary>
        /// Each read of this property returns a new DataTemplate, and the delegate runs once for
        /// every cell it creates.
        /// </summary>
        private DataTemplate SaveButtonTemplate =>
        new DataTemplate(delegate()
        {
            ViewCell cell = new ViewCell();
            NameScope nameScope = new NameScope();
            NameScope.SetNameScope(cell, nameScope);
            StackLayout layout = new StackLayout();

            layout.SetValue(Xamarin.Forms.Layout.PaddingProperty,
            new Thickness(10));
            var saveButton = new SfButton();
            ((INameScope)nameScope).RegisterName("saveButton", saveButton);
            if (saveButton.StyleId == null)
            {
                saveButton.StyleId = "saveButton";
            }
            saveButton.Clicked +=
            SaveButtonClicked;
            saveButton.SetValue(View.HorizontalOptionsProperty,
            LayoutOptions.Center);
            // A missing key or a value of another type leaves Style null, because of the "as"
            // cast.
            saveButton.Style =
            LookupResource("SfButtonStyle") as Style;
            saveButton.SetValue(SfButton.TextProperty,
            "Apply");
            // The binding resolves against the cell's binding context, so each bound item is
            // expected to expose IsReadOnly.
            saveButton.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("IsReadOnly")
            {
                Converter =
                LookupResource("VisibilityConverter") as IValueConverter
            }
            );
            saveButton.SetValue(VisualElement.WidthRequestProperty,
            245d);
            layout.Children.Add(
            saveButton);
            cell.View =
            layout;
            return cell;
        }
        );

        private object LookupResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            // The null-conditional guards against there being no current Application.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }
}
