/*
 * Turns objects of type T into delimited text, one field per exportable property.
 * FriendlyNamedProperty pairs a reflected property with a display name, taken from a
 * FriendlyNameAttribute when one is present, and that name supplies the header row.
 * ExportUtility<T> collects those properties once, in its constructor. For each record it reads
 * every property value, lets PropertyFormatting subscribers replace the value with formatted text,
 * and joins fields and records with the given delimiters.
 */
namespace SeatingArrangement
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;

    public class FriendlyNamedProperty
    {
        /// <summary>
        /// Label shown for the choice not to map a column; IsNull compares against it, so a
        /// property whose friendly name equals this text also counts as null.
        /// </summary>
        public const string DO_NOT_IMPORT_LABEL = "<don't import>";

        private PropertyInfo propertyInfo;
        private string friendlyName;
        private bool isRequired;

        public FriendlyNamedProperty( PropertyInfo propertyInfo ) { this.PropertyInfo = propertyInfo; }

        public override string ToString() { return this.friendlyName; }

        private static FriendlyNamedProperty empty;

        /// <summary>
        /// Created on first access and then shared; it wraps the Length property of string and
        /// overwrites its friendly name with the label.
        /// </summary>
        public static FriendlyNamedProperty DoNotImport
        {
            get
            {
                if ( empty == null )
                {
                    empty = new FriendlyNamedProperty( typeof( string ).GetProperty( "Length" ) );
                    empty.friendlyName = DO_NOT_IMPORT_LABEL;
                }
                return empty;
            }
        }

        public string FriendlyName { get { return this.friendlyName; } }

        public bool IsNull { get { return this.friendlyName == DO_NOT_IMPORT_LABEL; } }

        public PropertyInfo PropertyInfo 
        {
            get { return this.propertyInfo; }
            set 
            {
                this.propertyInfo = value;
                // Assigning null keeps the previous friendly name.
                if ( value != null ) this.friendlyName = this.getPropertyFriendlyName( this.propertyInfo ); 
            }
        }

        public bool IsRequired
        {
            get { return this.isRequired; }
            set { this.isRequired = value; }
        }

        /// <summary>
        /// The search includes inherited attributes, and the first FriendlyNameAttribute found
        /// wins; without one, the property's own name is used.
        /// </summary>
        private string getPropertyFriendlyName( PropertyInfo pi )
        {
            object[] attributes = pi.GetCustomAttributes( true );
            foreach ( Attribute att in attributes )
            {
                if ( att is FriendlyNameAttribute ) return ( ( FriendlyNameAttribute )att ).FriendlyName;
            }

            return pi.Name;
        }
    }

    public class ExportUtility< T >
    {
        #region Events
        public event PropertyFormattingEventHandler PropertyFormatting;
        #endregion

        private List< FriendlyNamedProperty > portableProperties;
        private IList< T > exportableData = new List< T >();

        public ExportUtility()
        {
            // The property list is fixed at construction; replace PortableProperties to change the
            // columns.
            this.portableProperties = ImportExportPropertyMethods.GetExportableProperties( typeof(T) );
        }

        /// <summary>
        /// Writes names only, separated but not terminated by the delimiter; the record delimiter
        /// is left to the caller. A null builder is replaced by a new one, which is handed back
        /// through the ref parameter.
        /// </summary>
        public void AppendHeaderLine( char delimiterField, ref StringBuilder sb )
        {
            if ( sb == null ) sb = new StringBuilder();

            for ( int i = 0; i < this.portableProperties.Count; i++ )
            {
                sb.Append( portableProperties[ i ].FriendlyName );
                if ( i < this.portableProperties.Count - 1 )
                    sb.Append( delimiterField );
            }
        }

        public void AppendObjectLine( T obj, char delimiterField, ref StringBuilder sb )
        {
            if ( sb == null ) sb = new StringBuilder();

            for ( int i = 0; i < this.portableProperties.Count; i++ )
            {
                string exportValueEntry;

                // Each subscriber sees the raw value and may set a formatted string; without a
                // subscriber or formatting, the value is read again and converted, with null
                // becoming an empty string.
                PropertyFormattingEventArgs ea = new PropertyFormattingEventArgs( this.portableProperties[ i ].PropertyInfo,
                        ( this.portableProperties[ i ].PropertyInfo.GetValue( obj, null ) ) );
                
                if ( this.PropertyFormatting != null ) this.PropertyFormatting( this, ea );
                
                if ( ea.IsFormatted ) exportValueEntry = ea.FormattedValue;
                else exportValueEntry = Convert.ToString( this.portableProperties[ i ].PropertyInfo.GetValue( obj, null ) );

                sb.Append( exportValueEntry );

                if ( i < this.portableProperties.Count - 1 )
                    sb.Append( delimiterField );
            }
        }

        /// <summary>
        /// For example, with ',' as the field delimiter and a line break as the record delimiter, a
        /// header and two records give "A,B", "1,2" and "3,4" on three lines; the last record gets
        /// no trailing delimiter, yet an empty data list with a header still ends with one.
        /// </summary>
        public string Export( char delimiterField, string delimiterRecord, bool isFirstRowHeader )
        {
            StringBuilder sb = new StringBuilder();
            if ( isFirstRowHeader )
            {
                AppendHeaderLine( delimiterField, ref sb );
                sb.Append( delimiterRecord );
            }
            for ( int i = 0; i < this.exportableData.Count; i++ )
            {
                T item = this.exportableData[ i ];
                AppendObjectLine( item, delimiterField, ref sb );
                if ( i < this.exportableData.Count - 1 )
                    sb.Append( delimiterRecord );
            }
            return sb.ToString();
        }

        /// <summary>
        /// Keeps the order of PortableProperties.
        /// </summary>
        public List< FriendlyNamedProperty > GetRequiredProperties()
        {
            List< FriendlyNamedProperty > requiredProperties = new List< FriendlyNamedProperty >();
            foreach ( FriendlyNamedProperty prop in this.portableProperties )
                if ( prop.IsRequired ) requiredProperties.Add( prop );
            return requiredProperties;
        }
        
        #region Properties

        public IList< T > ExportableData
        {
            get { return exportableData; }
            set { exportableData = value; }
        }

        public List< FriendlyNamedProperty > PortableProperties
        {
            get { return portableProperties; }
            set { portableProperties = value; }
        }
        #endregion
    }
}
