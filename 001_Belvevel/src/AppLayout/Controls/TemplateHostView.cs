using Xamarin.Forms;

namespace Belvevel.AppLayout.Controls
{
    /// <summary>
    /// Shows a whole page inside a layout; the platform renderer draws Template in its place.
    /// </summary>
    public class TemplateHostView : View
    {
        public static readonly BindableProperty TemplateProperty = BindableProperty.Create(nameof(Template), typeof(Page), typeof(TemplateHostView), null, propertyChanged: OnTemplateChanged);

        public Page Template
        {
            get { return (Page)GetValue(TemplateProperty); }
            set { SetValue(TemplateProperty, value); }
        }

        /// <summary>
        /// The hosted page appears when it is put in, as a page attached by its renderer does.
        /// </summary>
        static void OnTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (oldValue as Page)?.SendDisappearing();
            (newValue as Page)?.SendAppearing();
        }
    }
}
