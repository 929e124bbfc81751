/*
 * Uses reflection to list the public properties of a type that may be imported or exported, based
 * on marker attributes on each property. The two public getters share one filter: an import needs
 * a setter and ImportableAttribute, and an export needs a getter and ExportableAttribute. Each
 * match is wrapped in a FriendlyNamedProperty whose IsRequired flag comes from
 * ImportRequiredAttribute. The three Is… helpers can also test a single property on their own.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SeatingArrangement
{
    public static class ImportExportPropertyMethods
    {
        private static List<FriendlyNamedProperty> getPortableProperties(Type type, ImportExportType methodType)
        {
            List<FriendlyNamedProperty> list = new List<FriendlyNamedProperty>();
            PropertyInfo[] pia = type.GetProperties();
            foreach (PropertyInfo pi in pia)
            {
                // A property with no matching attribute, or without the needed accessor, is left
                // out, so a type with no marked properties gives an empty list.
                if (
                    ((methodType == ImportExportType.Import) && pi.CanWrite && IsPropertyImportable(pi)) ||
                    ((methodType == ImportExportType.Export) && pi.CanRead && IsPropertyExportable(pi))
                    )
                {
                    FriendlyNamedProperty fnp = new FriendlyNamedProperty(pi);
                    // IsRequired is set for export lists too, not only for imports.
                    fnp.IsRequired = IsPropertyImportRequired(pi);
                    list.Add(fnp);
                }
            }
            return list;
        }

        public static List<FriendlyNamedProperty> GetExportableProperties(Type type)
        {
            return getPortableProperties(type, ImportExportType.Export);
        }

        public static List<FriendlyNamedProperty> GetImportableProperties(Type type)
        {
            return getPortableProperties(type, ImportExportType.Import);
        }

        public static bool IsPropertyExportable(PropertyInfo pi)
        {
            object[] attributes = pi.GetCustomAttributes(true);
            // The is test also accepts any attribute derived from the marker type. The first match
            // returns true, so duplicates make no difference.
            foreach (Attribute attribute in attributes)
                if (attribute is ExportableAttribute)
                    return true;
            return false;
        }

        public static bool IsPropertyImportable(PropertyInfo pi)
        {
            object[] attributes = pi.GetCustomAttributes(true);
            foreach (Attribute attribute in attributes)
                if (attribute is ImportableAttribute)
                    return true;
            return false;
        }

        public static bool IsPropertyImportRequired(PropertyInfo pi)
        {
            object[] attributes = pi.GetCustomAttributes(true);
            foreach (Attribute attribute in attributes)
                if (attribute is ImportRequiredAttribute)
                    return true;
            return false;
        }
    }
}
