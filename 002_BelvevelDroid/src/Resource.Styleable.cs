/*
 * Declares the int-array fields of the nested Resource.Styleable class, one per styleable
 * attribute set used by the app and its libraries. As in Android's R.styleable, each such array
 * holds the resource ids of the attributes in its set. Both classes are partial, so more members
 * can come from other parts of the same classes.
 */
namespace Belvevel.Droid {
	
	// The Styleable arrays that Resource.Designer.cs assigns in its static constructor.
	public partial class Resource {
		
		public partial class Styleable {
			
			/// <summary>
			/// These fields are mutable static arrays with no initialiser, so each holds null until
			/// it is assigned; reading one before then gives null, and indexing it throws
			/// NullReferenceException.
			/// </summary>
			public static int[] ActionBar, ActionBarLayout, ActionMenuItemView, ActionMenuView, ActionMode,
				ActivityChooserView, AlertDialog, AnimatedStateListDrawableCompat, AnimatedStateListDrawableItem,
				AnimatedStateListDrawableTransition, AppBarLayout, AppBarLayoutStates, AppBarLayout_Layout,
				AppCompatImageView, AppCompatSeekBar, AppCompatTextHelper, AppCompatTextView, AppCompatTheme,
				BottomAppBar, BottomNavigationView, BottomSheetBehavior_Layout, ButtonBarLayout, CardView, Chip,
				ChipGroup, CollapsingToolbarLayout, CollapsingToolbarLayout_Layout, ColorStateListItem, CompoundButton,
				com_facebook_like_view, com_facebook_login_view, com_facebook_profile_picture_view, CoordinatorLayout,
				CoordinatorLayout_Layout, DesignTheme, DrawableStates, DrawerArrowToggle, FloatingActionButton,
				FloatingActionButton_Behavior_Layout, FlowLayout, FontFamily, FontFamilyFont, ForegroundLinearLayout,
				GradientColor, GradientColorItem, ItemsViewRendererTheme, LinearLayoutCompat, LinearLayoutCompat_Layout,
				ListPopupWindow, MaterialButton, MaterialCardView, MaterialComponentsTheme, MenuGroup, MenuItem, MenuView,
				NavigationView, PopupWindow, PopupWindowBackgroundState, ProgressWheel, RecycleListView, RecyclerView,
				ScrimInsetsFrameLayout, ScrollingViewBehavior_Layout, ScrollViewRendererTheme, SearchView,
				SfBusyIndicator, SfCheckBox, SfMaps, SfNavigationDrawer, SfRadialMenu, SfRangeSlider, SfSegmentedControl,
				SignaturePadView, Snackbar, SnackbarLayout, Spinner, StateListDrawable, StateListDrawableItem,
				SwitchCompat, TabItem, TabLayout, TextAppearance, TextInputLayout, ThemeEnforcement, Toolbar, View,
				ViewBackgroundHelper, ViewStubCompat;
		}
	}
}
