using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement.Properties
{
    /// <summary>
    /// The user's settings, kept between runs in the user.config of the running program.
    /// Setting a value raises PropertyChanged with the setting's name.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Marks every setting as assigned before saving. Mono's LocalFileSettingsProvider writes
        /// a setting that was never assigned as an empty value, which reads back as "" for a
        /// string (FileName would name no file) and as the default for the other types.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
            {
                object value = this[property.Name];
            }
            foreach (SettingsPropertyValue value in PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }
            base.Save();
        }

        /// <summary>
        /// The event file opened at start, in the saved events folder.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("mywedding.xml")]
        public string FileName
        {
            get { return (string)this["FileName"]; }
            set { this["FileName"] = value; }
        }

        /// <summary>
        /// The SeatingArrangementMode name of the view shown at exit, or "" for none.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastMode
        {
            get { return (string)this["LastMode"]; }
            set { this["LastMode"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool IsTaskBarVisible
        {
            get { return (bool)this["IsTaskBarVisible"]; }
            set { this["IsTaskBarVisible"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public FormWindowState WindowState
        {
            get { return (FormWindowState)this["WindowState"]; }
            set { this["WindowState"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("50, 50")]
        public Point WindowLocation
        {
            get { return (Point)this["WindowLocation"]; }
            set { this["WindowLocation"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("780, 620")]
        public Size WindowSize
        {
            get { return (Size)this["WindowSize"]; }
            set { this["WindowSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int TimesRan
        {
            get { return (int)this["TimesRan"]; }
            set { this["TimesRan"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsRegistered
        {
            get { return (bool)this["IsRegistered"]; }
            set { this["IsRegistered"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool CheckForUpdatesOnStartup
        {
            get { return (bool)this["CheckForUpdatesOnStartup"]; }
            set { this["CheckForUpdatesOnStartup"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowTipOfTheDayOnStartup
        {
            get { return (bool)this["ShowTipOfTheDayOnStartup"]; }
            set { this["ShowTipOfTheDayOnStartup"] = value; }
        }

        /// <summary>
        /// -1 before any tip was shown, so the first tip shown is tip 0.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public int LastTipOfTheDayShown
        {
            get { return (int)this["LastTipOfTheDayShown"]; }
            set { this["LastTipOfTheDayShown"] = value; }
        }
    }
}
