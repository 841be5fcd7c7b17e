/*
 * Exercises each Xamarin.Forms behavior by attaching it to a bare view, then setting Text or
 * BindingContext directly and checking what the behavior did to the view or to the FormField bound
 * to it. No app or server runs here. Each setter fires the attached behavior at once, so every
 * assertion follows from the setter just before it. Validation cases check that a rejected edit
 * restores the previous text. Fill cases check the bound value and that detaching stops updates.
 * Command cases check which object the added tap gesture passes to the command.
 */
using System;
using System.Linq;
using Belvevel.Behaviors.Profile;
using Belvevel.Controls;
using Belvevel.Models.Profile;
using Xamarin.Forms;
using Xunit;

namespace Belvevel.Tests
{
    public class BehaviorsTests
    {
        /// <summary>
        /// Adding the behavior to Behaviors is what attaches it; returning the same view lets a
        /// test create, attach and keep it in one expression.
        /// </summary>
        static T Attach<T>(T view, Behavior behavior) where T : View
        {
            view.Behaviors.Add(behavior);
            return view;
        }

        // Validation behaviours

        [Fact]
        public void ZipCodeUndoesEditWithSpace()
        {
            var entry = Attach(new Entry(), new ZipCodeValidationBehavior());
            entry.Text = "AB-1.2";
            // Adding a space undoes the whole edit, so the text goes back to the last accepted
            // value rather than just losing the space.
            entry.Text = "AB-1.2 C";
            Assert.Equal("AB-1.2", entry.Text);
            // Null text is let through unchanged rather than treated as invalid.
            entry.Text = null;
            Assert.Null(entry.Text);
        }

        [Fact]
        public void FirmNameUndoesEditWithDot()
        {
            var entry = Attach(new BorderlessEntry(), new FirmNameValidationTextChangedBehavior());
            entry.Text = "A_b-1";
            entry.Text = "A_b-1.";
            Assert.Equal("A_b-1", entry.Text);
        }

        [Fact]
        public void CityNameFollowsAllowedTextAndBlankResetsCity()
        {
            var city = new CityModel { CityId = 7 };
            var field = new FormField { FieldId = 3, FormFieldValue = city };
            var entry = Attach(new Entry { BindingContext = field }, new CityNameValidationTextChangedBehavior());
            entry.Text = "St. Ann-1";
            // The '!' edit is rejected, so the text and CityName both keep 'St. Ann-1', and the
            // CityId and FieldId set above are untouched.
            entry.Text = "St. Ann!";
            Assert.Equal(("St. Ann-1", "St. Ann-1", 7, 3), (entry.Text, city.CityName, city.CityId, field.FieldId));
            // Whitespace-only text clears the city: CityName becomes empty, and both CityId and
            // the field's FieldId drop to 0.
            entry.Text = " ";
            Assert.Equal(("", 0, 0), (city.CityName, city.CityId, field.FieldId));
        }

        [Theory]
        [InlineData(typeof(AddressFillTextChangedBehavior))]
        [InlineData(typeof(FirstNameFillTextChangedBehavior))]
        [InlineData(typeof(PhonenumberFillTextChangedBehavior))]
        [InlineData(typeof(TextChangedBehavior))]
        public void FillBehaviorStoresTextBlankAsNullUntilDetached(Type type)
        {
            // Each type is built through its parameterless constructor, so all four must follow
            // the same storing rule to pass this one theory.
            var behavior = (Behavior)Activator.CreateInstance(type);
            var field = new FormField();
            var entry = Attach(new Entry { BindingContext = field }, behavior);
            entry.Text = "Ann";
            Assert.Equal("Ann", field.FormFieldValue);
            // Whitespace-only text stores null, not the spaces or an empty string.
            entry.Text = "  ";
            Assert.Null(field.FormFieldValue);
            // Once the behavior is removed, text changes no longer reach the field, so
            // FormFieldValue keeps the null from the step before.
            entry.Behaviors.Remove(behavior);
            entry.Text = "Bo";
            Assert.Null(field.FormFieldValue);
        }

        [Fact]
        public void TrimTurnsSpacesIntoNull()
        {
            var entry = Attach(new Entry(), new EntryTextTrimBehavior());
            entry.Text = "   ";
            Assert.Null(entry.Text);
        }

        [Fact]
        public void MobileNumberDropsHyphens()
        {
            var entry = Attach(new MaskedEntry(), new MobileNumberMaskedEntryBehavior());
            // Hyphens are removed from the text as it is set, leaving only the digits.
            entry.Text = "555-12-34";
            Assert.Equal("5551234", entry.Text);
        }

        [Theory]
        [InlineData(" ", null)]
        [InlineData("ok", "Ann")]
        public void MandatoryFillClearsTextWhileResultValueIsBlank(string resultValue, string expected)
        {
            // An anonymous object serves as the binding context, so the behavior finds ResultValue
            // by name; a blank ResultValue makes it clear the typed text, while a non-blank one
            // keeps it.
            var entry = Attach(new Entry { BindingContext = new { ResultValue = resultValue } }, new TextFieldMandatoryFillBehavior());
            entry.Text = "Ann";
            Assert.Equal(expected, entry.Text);
        }

        // Command behaviours

        [Theory]
        [InlineData(typeof(CheckBoxTapGestureBehavior), true)]
        [InlineData(typeof(ExpiryMonthSelectedIndexBehavior), true)]
        [InlineData(typeof(NoSavedCreditCardButtonClickedGestureBehavior), true)]
        [InlineData(typeof(YearSelectedSelectionChangedBehavior), true)]
        [InlineData(typeof(EnableNextButtonCommandBehavior), false)]
        [InlineData(typeof(SecurityTapGestureBehavior), false)]
        public void TapRunsCommandWithTappedViewOrParameter(Type type, bool passesView)
        {
            object received = null;
            // dynamic lets one theory set Command and CommandParameter by name on each of the six
            // types.
            dynamic behavior = Activator.CreateInstance(type);
            behavior.Command = new Command(p => received = p);
            behavior.CommandParameter = "card";
            var view = Attach(new Label(), (Behavior)behavior);
            // Single() requires the behavior to add exactly one gesture recognizer to the view,
            // and the cast requires it to be a TapGestureRecognizer.
            var tap = (TapGestureRecognizer)view.GestureRecognizers.Single();
            // Running the recognizer's command with its own parameter acts as a tap; passesView
            // says whether the command gets the tapped Label or the "card" parameter set above.
            tap.Command.Execute(tap.CommandParameter);
            Assert.Equal(passesView ? view : "card", received);
        }

        [Fact]
        public void RefreshTakesViewBindingContextUntilDetached()
        {
            var behavior = new RefreshBehavior();
            var view = Attach(new Label(), behavior);
            view.BindingContext = "first";
            Assert.Equal("first", behavior.BindingContext);
            // After detaching, the behavior keeps the context it last took, so the second value
            // never reaches it.
            view.Behaviors.Remove(behavior);
            view.BindingContext = "second";
            Assert.Equal("first", behavior.BindingContext);
        }
    }
}
