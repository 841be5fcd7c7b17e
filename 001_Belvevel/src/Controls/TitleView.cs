/*
 * Builds a one-row title bar in code, with an auto-sized leading slot, a title label that takes
 * the remaining width, and an auto-sized trailing slot. The label is created once, and Title
 * writes straight into it. Setting LeadingView or TrailingView swaps the child view in column 0 or
 * column 2.
 */
using Xamarin.Forms;

namespace Belvevel.Controls
{
    /// <summary>
    /// A title bar: the leading view, the title and the trailing view in one row.
    /// </summary>
    public class TitleView : ContentView
    {
        /// <summary>
        /// A change handler, not a binding, copies each new Title into the label, so the label text
        /// is only as current as the last set.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TitleView), null, propertyChanged: (b, o, n) => ((TitleView)b).titleLabel.Text = (string)n);
        /// <summary>
        /// Leading and trailing views sit in columns 0 and 2, the two auto-width columns on either
        /// side of the title.
        /// </summary>
        public static readonly BindableProperty LeadingViewProperty = BindableProperty.Create(nameof(LeadingView), typeof(View), typeof(TitleView), null, propertyChanged: (b, o, n) => ((TitleView)b).Place((View)o, (View)n, 0));
        public static readonly BindableProperty TrailingViewProperty = BindableProperty.Create(nameof(TrailingView), typeof(View), typeof(TitleView), null, propertyChanged: (b, o, n) => ((TitleView)b).Place((View)o, (View)n, 2));

        readonly Grid grid;
        readonly Label titleLabel;

        public TitleView()
        {
            titleLabel = new Label { FontSize = 16, VerticalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.TailTruncation };
            // Dynamic resources keep the label's colour and font in step with the application
            // dictionary if those entries change later.
            titleLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");
            titleLabel.SetDynamicResource(Label.FontFamilyProperty, "Montserrat-SemiBold");
            grid = new Grid
            {
                Padding = new Thickness(8, 8),
                ColumnSpacing = 8,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetColumn(titleLabel, 1);
            grid.Children.Add(titleLabel);
            Content = grid;
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public View LeadingView
        {
            get { return (View)GetValue(LeadingViewProperty); }
            set { SetValue(LeadingViewProperty, value); }
        }

        public View TrailingView
        {
            get { return (View)GetValue(TrailingViewProperty); }
            set { SetValue(TrailingViewProperty, value); }
        }

        /// <summary>
        /// The old view is removed before the new one is added so a column never holds two views. A
        /// null old view covers the first set, and a null new view just empties the slot.
        /// </summary>
        void Place(View oldView, View newView, int column)
        {
            if (oldView != null)
                grid.Children.Remove(oldView);
            if (newView != null)
            {
                Grid.SetColumn(newView, column);
                grid.Children.Add(newView);
            }
        }
    }
}
