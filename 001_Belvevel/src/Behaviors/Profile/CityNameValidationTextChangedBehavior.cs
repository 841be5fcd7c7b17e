/*
 * Edits a city entry. On each text change it finds the form field for the Entry, writes the text
 * into the CityModel held as that field's value, and resets the field and model when the text is
 * blank. It then checks the text against a pattern of letters, digits, spaces, dot, underscore and
 * hyphen, and puts the previous text back if any other character was typed.
 */
using System;
using System.Text.RegularExpressions;
using Belvevel.Models.Profile;
using Belvevel.Views.Profile;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// EditPersonalInfoPage's CityNameValidationTextChangedBehavior class.
    /// </summary>
    public class CityNameValidationTextChangedBehavior : Behavior<Entry>
    {   
        /// View's Attached event.
        protected override void OnAttachedTo(Entry bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        /// View's Detached event.
        protected override void OnDetachingFrom(Entry bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        /// Event text changed.
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var InputView = sender as Entry;
            BaseContentPage Page = new BaseContentPage();
            var CityField = Page.GetFormField(InputView);
            // The field's value must already be a CityModel; the as-cast gives null otherwise, and
            // the next line would then throw.
            var CityValueField = CityField.FormFieldValue as CityModel;
            CityValueField.CityName = InputView.Text;
            // Blank text sets the field id and city id to zero and the city name to "".
            if (string.IsNullOrWhiteSpace(InputView.Text))
            {
                CityField.FieldId = 0;
                CityValueField.CityName = "";
                CityValueField.CityId = 0;
            }
            var regexItem = new Regex("^[ a-zA-Z0-9._-]*$");
            if (!regexItem.IsMatch(InputView.Text))
            {
                // Restoring OldTextValue raises TextChanged again, so this handler runs once more
                // with the old text; typing "Paris!" reverts to "Paris".
                InputView.Text = args.OldTextValue;
            }
        }
    }
}
