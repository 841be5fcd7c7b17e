/*
 * Sets up a page with a four-item radial menu and provides factories for list cell templates, one
 * per entry control type. The constructor fills the menu, then sets each item's image by index.
 * Each factory returns a DataTemplate whose lambda builds a new entry control for every cell. It
 * binds the control's read-only flag to the row item and passes the page's own BindingContext to
 * the control through a parent-context property.
 */
using FFImageLoading.Transformations;
using Belvevel.Controls;
using Belvevel.Helpers;
using Belvevel.Models;
using Belvevel.Resx;
using Belvevel.Services;
using Belvevel.Views.Templates;
using Syncfusion.SfRadialMenu.XForms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using RadialMenuItem = Syncfusion.SfRadialMenu.XForms.SfRadialMenuItem;

namespace Belvevel.Views.Forms
{
    public partial class MyFilePage : ContentPage
	{
        public MyFilePage()
		{
            // Must run first, since radialMenu comes from the XAML and is null until then.
            InitializeComponent();

            // Images below are set by position 0 to 3, so changing the order or count of these
            // adds changes which icon each item gets.
            radialMenu.Items.Add(new RadialMenuItem() { Text = "Edit" });
            radialMenu.Items.Add(new RadialMenuItem() { Text = "Step" });
            radialMenu.Items.Add(new RadialMenuItem() { Text = "Track" });
            radialMenu.Items.Add(new RadialMenuItem() { Text = "Cancel" });

            ((RadialMenuItem)radialMenu.Items[0]).Image = ImageHelper.LoadFromBase64("edit.png");
            ((RadialMenuItem)radialMenu.Items[1]).Image = ImageHelper.LoadFromBase64("step_forward.png");
            ((RadialMenuItem)radialMenu.Items[2]).Image = ImageHelper.LoadFromBase64("pin.png");
            ((RadialMenuItem)radialMenu.Items[3]).Image = ImageHelper.LoadFromBase64("close.png");
        }

        private DataTemplate CreateTextEntryTemplate()
        {
            // The lambda runs once per created cell, so every row gets its own TextEntryTemplate
            // instance rather than sharing one.
            return new DataTemplate(() =>
            {
                var entry = new TextEntryTemplate();
                // With no source given, this path resolves against the cell's BindingContext,
                // which is the row item.
                entry.SetBinding(TextEntryTemplate.IsReadOnlyProperty, new Binding("IsReadOnly"));
                // Using source: this reads the page's BindingContext instead of the row item, so
                // the control can reach page-level data while its other bindings follow the row.
                entry.SetBinding(TemplateBase.ParentBindingContextProperty, new Binding("BindingContext", source: this));
                return new ViewCell { View = entry };
            });
        }

        /// <summary>
        /// Date and time fields get the same two bindings as text fields.
        /// </summary>
        private DataTemplate CreateDateTimeEntryTemplate()
        {
            return new DataTemplate(() =>
            {
                var entry = new DateTimeEntryTemplate();
                entry.SetBinding(DateTimeEntryTemplate.IsReadOnlyProperty, new Binding("IsReadOnly"));
                entry.SetBinding(TemplateBase.ParentBindingContextProperty, new Binding("BindingContext", source: this));
                return new ViewCell { View = entry };
            });
        }

        private DataTemplate CreateDecimalEntryTemplate()
        {
            return new DataTemplate(() =>
            {
                var entry = new DecimalEntryTemplate();
                entry.SetBinding(TemplateBase.ParentBindingContextProperty, new Binding("BindingContext", source: this));
                entry.SetBinding(DecimalEntryTemplate.IsReadOnlyProperty, new Binding("IsReadOnly"));
                return new ViewCell { View = entry };
            });
        }

        /// <summary>
        /// Every call builds a new DataTemplate; nothing is cached between calls.
        /// </summary>
        private DataTemplate CreateCurrencyEntryTemplate()
        {
            return new DataTemplate(() =>
            {
                var entry = new CurrencyEntryTemplate();
                entry.SetBinding(TemplateBase.ParentBindingContextProperty, new Binding("BindingContext", source: this));
                entry.SetBinding(CurrencyEntryTemplate.IsReadOnlyProperty, new Binding("IsReadOnly"));
                return new ViewCell { View = entry };
            });
        }

        private DataTemplate CreateCheckBoxEntryTemplate()
        {
            return new DataTemplate(() =>
            {
                var entry = new CheckBoxEntryTemplate();
                entry.SetBinding(TemplateBase.ParentBindingContextProperty, new Binding("BindingContext", source: this));
                entry.SetBinding(CheckBoxEntryTemplate.IsReadOnlyProperty, new Binding("IsReadOnly"));
                return new ViewCell { View = entry };
            });
        }

        /// <summary>
        /// The drop-down cell is built the same way as the other cells: one new control per cell,
        /// the same two bindings, wrapped in a ViewCell.
        /// </summary>
        private DataTemplate CreateDropDownEntryTemplate()
        {
            return new DataTemplate(() =>
            {
                var entry = new DropDownEntryTemplate();
                entry.SetBinding(TemplateBase.ParentBindingContextProperty, new Binding("BindingContext", source: this));
                entry.SetBinding(DropDownEntryTemplate.IsReadOnlyProperty, new Binding("IsReadOnly"));
                return new ViewCell { View = entry };
            });
        }
    }
}
