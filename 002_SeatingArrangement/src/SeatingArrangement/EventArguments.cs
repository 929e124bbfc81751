using System;
using System.Reflection;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Carries the party that was added, changed or removed. GuestPartyList.EndUpdate raises its
    /// added event with null arguments, and GuestParty.Empty stands for the whole list.
    /// </summary>
    public class GuestPartyEventArgs : EventArgs
    {
        private GuestParty guestParty;

        public GuestPartyEventArgs(GuestParty guestParty)
        {
            this.guestParty = guestParty;
        }

        public GuestParty GuestParty
        {
            get { return guestParty; }
        }
    }

    /// <summary>
    /// A named value that changed from OldValue to NewValue; OldValue is null for a new name.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        private string name;
        private string oldValue;
        private string newValue;

        public ValueChangedEventArgs(string name, string oldValue, string newValue)
        {
            this.name = name;
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        public string Name { get { return name; } }
        public string OldValue { get { return oldValue; } }
        public string NewValue { get { return newValue; } }
    }

    /// <summary>
    /// Lets the host turn the raw text of an imported field into the property's value. Setting
    /// ParsedValue marks the value as parsed, so the importer does not parse it again.
    /// </summary>
    public class PropertyParsingEventArgs : EventArgs
    {
        private PropertyInfo propertyInfo;
        private string inputValue;
        private object parsedValue = null;
        private bool isParsed = false;

        public PropertyParsingEventArgs(PropertyInfo propertyInfo, string inputValue)
        {
            this.propertyInfo = propertyInfo;
            this.inputValue = inputValue;
        }

        public PropertyInfo PropertyInfo { get { return propertyInfo; } }
        public Type DesiredType { get { return propertyInfo.PropertyType; } }
        public string InputValue { get { return inputValue; } }
        public bool IsParsed { get { return isParsed; } }

        public object ParsedValue
        {
            get { return parsedValue; }
            set
            {
                parsedValue = value;
                isParsed = true;
            }
        }
    }

    /// <summary>
    /// Lets the host write a property's value as export text. Setting FormattedValue marks the
    /// value as formatted; otherwise the exporter uses the value's ToString.
    /// </summary>
    public class PropertyFormattingEventArgs : EventArgs
    {
        private PropertyInfo propertyInfo;
        private object value;
        private string formattedValue = null;
        private bool isFormatted = false;

        public PropertyFormattingEventArgs(PropertyInfo propertyInfo, object value)
        {
            this.propertyInfo = propertyInfo;
            this.value = value;
        }

        public PropertyInfo PropertyInfo { get { return propertyInfo; } }
        public object Value { get { return value; } }
        public bool IsFormatted { get { return isFormatted; } }

        public string FormattedValue
        {
            get { return formattedValue; }
            set
            {
                formattedValue = value;
                isFormatted = true;
            }
        }
    }

    public class PropertySpecEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Input is valid until a validator says otherwise: validators only set IsValid to false,
    /// with the message to show and the control to focus.
    /// </summary>
    public class ValidationEventArgs : EventArgs
    {
        private bool isValid = true;
        private string errorMessage = "";
        private Control controlToFocus = null;
        private Control userInputControl = null;

        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public Control ControlToFocus
        {
            get { return controlToFocus; }
            set { controlToFocus = value; }
        }

        public Control UserInputControl
        {
            get { return userInputControl; }
            set { userInputControl = value; }
        }
    }

    public class TextBoxIntegerValidLengthEventArgs : EventArgs
    {
    }
}
