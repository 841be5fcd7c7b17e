/*
 * A StackLayout template whose markup is compiled from XAML, exposing three two-way bindable
 * properties of type object that each default to null; each CLR wrapper only reads and writes its
 * value through its static BindableProperty.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Templates

{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TemplateBase : StackLayout
    {
        /// <summary>
        /// Two-way mode lets a value set on the template flow back to whatever source it is bound
        /// to.
        /// </summary>
        public static BindableProperty ParentBindingContextProperty = BindableProperty.Create("ParentBindingContext", typeof(object), typeof(TemplateBase), null, BindingMode.TwoWay);
        public object ParentBindingContext { get { return GetValue(ParentBindingContextProperty); } set { SetValue(ParentBindingContextProperty, value); } }

        // ParentElement
        public static BindableProperty ParentElementProperty = BindableProperty.Create("ParentElement", typeof(object), typeof(TemplateBase), null, BindingMode.TwoWay);
        public object ParentElement { get { return GetValue(ParentElementProperty); } set { SetValue(ParentElementProperty, value); } }

        // ChildElement
        public static BindableProperty ChildElementProperty = BindableProperty.Create("ChildElement", typeof(object), typeof(TemplateBase), null, BindingMode.TwoWay);
        public object ChildElement { get { return GetValue(ChildElementProperty); } set { SetValue(ChildElementProperty, value); } }


        public TemplateBase()
        {
            // Builds the children declared in the XAML, so they only exist once this call returns.
            InitializeComponent();
        }
    }
}
