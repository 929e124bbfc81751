/*
 * Serializes seating data to XML files, reads it back, and also holds version strings plus a few
 * machine and string helpers. Each Save overload builds the document in memory and wraps the
 * caller's content in a SeatingArrangement root that carries Version and Build attributes, then
 * writes the text to disk. LoadEvent is the main reader. It loads the file with GetXmlDocument and
 * fills an EventInfo section by section through ReadMealsInfo, ReadFloorPlanInfo and
 * ReadGuestPartyList, and seats guests only after both floor objects and guests exist. The readers
 * find nodes by fixed paths and, in places, by attribute or child position, so a missing required
 * node or an unparsable value ends the load with an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web;
using System.Xml;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace SeatingArrangement
{

    /// <summary>
    /// The version to show client. Format: #.#.b.#  where b is internal build number within version
    /// </summary>
    public class DataStore
    {
        public static readonly string Version;
        public static readonly string Build;

        static DataStore()
        {
            // Indexes versions[2] and versions[3], so the assembly version must have all four
            // parts or this type initializer fails.
            string[] versions = AssemblyVersion.ToString().Split('.');
            Version = string.Format("{0}.{1}", versions[0], versions[1]);
            Build = string.Format("{0}.{1}", versions[2], versions[3]);
        }

        public static Version AssemblyVersion
        {
            get
            {
                // Uses the assembly that contains DataStore, so the value reflects this program's
                // own build.
                return GetAssemblyVersion(Assembly.GetExecutingAssembly());
            }
        }
        public static Version GetAssemblyVersion(Assembly assembly)
        {
            // Parses the assembly's display name to read its Version component.
            AssemblyName assemblyName = new AssemblyName(assembly.FullName);
            return assemblyName.Version;
        }

        /// <summary>
        /// Writes the floor plan alone. The XML goes to a MemoryStream first, so the file is
        /// touched only after the whole document is produced; if fpi.WriteXml throws, an existing
        /// file at filename is left as it was.
        /// </summary>
        public static void Save  (string filename, FloorPlanInfo fpi)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "  ";
            // Passing false keeps a byte order mark out of the in-memory bytes, so GetString below
            // carries no leading BOM character into the text; File.WriteAllText with Encoding.UTF8
            // then writes its own BOM at the start of the file.
            settings.Encoding = new UTF8Encoding(false);

            MemoryStream mem = new MemoryStream();
            XmlWriter xw = XmlWriter.Create(mem, settings);

            // WriteEndDocument later closes every element still open, including the
            // SeatingArrangement element that WriteFileHeader leaves open.
            xw.WriteStartDocument();

            WriteFileHeader(xw);
            fpi.WriteXml(xw);

            xw.WriteEndDocument();
            xw.Flush();
            xw.Close();

            String OutputXml = UTF8Encoding.UTF8.GetString(mem.ToArray());

            // An empty result leaves any existing file untouched instead of overwriting it with
            // nothing.
            if (!string.IsNullOrEmpty(OutputXml))
            {
                File.WriteAllText(filename, OutputXml, System.Text.Encoding.UTF8);
            }
        }
        /// <summary>
        /// Writes a flat file in which each key of nvc becomes a child element of topNodeName
        /// holding its value, e.g. key "Zoom" with value "100" becomes
        /// &lt;Zoom&gt;100&lt;/Zoom&gt;. A key holding several values is written as the
        /// comma-joined string that the NameValueCollection indexer returns. GetNameValueCollection
        /// turns such a node back into a collection.
        /// </summary>
        public static void Save (string filename, string topNodeName, NameValueCollection nvc)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "  ";
            settings.Encoding = new UTF8Encoding(false);

            MemoryStream mem = new MemoryStream();
            XmlWriter xw = XmlWriter.Create(mem, settings);

            xw.WriteStartDocument();

            DataStore.WriteFileHeader(xw);

            // Not closed here; WriteEndDocument below closes both this element and the header
            // element.
            xw.WriteStartElement(topNodeName);
            foreach (string key in nvc.Keys)
                DataStore.WriteXmlElement(xw, key, nvc[key]);

            xw.WriteEndDocument();
            xw.Flush();
            xw.Close();

            String OutputXml = UTF8Encoding.UTF8.GetString(mem.ToArray());

            if (!string.IsNullOrEmpty(OutputXml))
            {
                File.WriteAllText(filename, OutputXml, System.Text.Encoding.UTF8);
            }
        }
        /// <summary>
        /// Uses the same in-memory pipeline as the floor plan overload, with the whole event
        /// written by ei.WriteXml as the content.
        /// </summary>
        public static void Save  (string filename, EventInfo ei)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "  ";
            settings.Encoding = new UTF8Encoding(false);

            MemoryStream mem = new MemoryStream();
            XmlWriter xw = XmlWriter.Create(mem, settings);

            xw.WriteStartDocument();

            WriteFileHeader(xw);
            ei.WriteXml(xw);

            xw.WriteEndDocument();
            xw.Flush();
            xw.Close();

            String OutputXml = UTF8Encoding.UTF8.GetString(mem.ToArray());
            if (!string.IsNullOrEmpty(OutputXml))
            {

                File.WriteAllText(filename, OutputXml, System.Text.Encoding.UTF8);
            }
        }
        /// <summary>
        /// Opens the SeatingArrangement root, stamps it with Version and Build, and leaves it open
        /// so the caller writes its content inside; the caller must end the document to close it.
        /// Attributes must precede any child content, so nothing may be written between
        /// WriteStartElement and these two calls.
        /// </summary>
        public static void WriteFileHeader   (XmlWriter xw)
        {
            xw.WriteStartElement  ("SeatingArrangement");
            WriteXmlAttribute  (xw, "Version", Version);
            WriteXmlAttribute  (xw, "Build", Build);
        }
        /// <summary>
        /// Writes &lt;name&gt;value&lt;/name&gt;. A null value becomes an empty element, because
        /// XmlWriter.WriteValue throws on null.
        /// </summary>
        public static void     WriteXmlElement   (XmlWriter xw, string name, Object value)
        {
            if (value == null)
                value = "";
            xw.WriteStartElement  (name);
            xw.WriteValue  (value);
            xw.WriteEndElement  ();
        }
        /// <summary>
        /// Uses the same null handling as WriteXmlElement but writes an attribute on the element
        /// currently open, so it must be called before that element gets any child content.
        /// </summary>
        public static void WriteXmlAttribute   (XmlWriter xw, string name, Object value)
        {
            if (value == null) value = "";
            xw.WriteStartAttribute(name);
            xw.WriteValue(value);
            xw.WriteEndAttribute();
        }
        /// <summary>
        /// Compares two lists as unordered collections. Both must be IList&lt;T&gt; of equal
        /// length. If they are List&lt;T&gt;, they are sorted in place first, so the callers' lists
        /// come back reordered: [3,1] and [1,3] both become [1,3], and the result is true. If a
        /// cast or sort throws, e.g. for a T with no default ordering, the exception is swallowed
        /// and the lists are compared in their current order.
        /// </summary>
        public static bool IsListEqual<T>      (object o1, object o2) 
        {
            IList<T> l1 = o1 as IList<T>;
            IList<T> l2 = o2 as IList<T>;
            if ((l1 == null) || (l2 == null)) return false;
            if (l1.Count != l2.Count) return false;

            try
            {
                ((List<T>)l1).Sort();
                ((List<T>)l2).Sort();
            }
            catch
            {
            }

            for (int i = 0; i < l1.Count; i++)
            {
                if (!l1[i].Equals(l2[i]))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Builds a FloorPlanInfo from SeatingArrangement/FloorPlan in this order: dimensions,
        /// toolbox style templates, floor objects, then an optional background image. The
        /// Dimensions, ToolBoxStyleTemplates and FloorObjects nodes are required; a missing one
        /// leaves xnFP null, and the next access throws.
        /// </summary>
        public static FloorPlanInfo    ReadFloorPlanInfo   (XmlDocument xml, bool doPreserveFloorObjectIds)
        {
            XmlNode xnFP = xml.SelectSingleNode("SeatingArrangement/FloorPlan");

            xnFP = xml.SelectSingleNode("SeatingArrangement/FloorPlan/Dimensions");
            // Dimensions attributes are read by position, not by name: first the unit type, then
            // width, then height. Reordering them in the file changes their meaning.
            FloorUnitType fut = (FloorUnitType)Enum.Parse(typeof(FloorUnitType),
                xnFP.Attributes[0].Value);
            int Width = Convert.ToInt32(xnFP.Attributes[1].Value);
            int Height = Convert.ToInt32(xnFP.Attributes[2].Value);

            FloorPlanInfo fpi = new FloorPlanInfo(fut, Width, Height);

            // Toolbox Floor Object Templates
            // Attributes: ToolboxType
            // Nodes: Style
            fpi.ToolboxFloorObjectTemplates = new Dictionary<ToolBoxTools, FloorObjectStyle>();
            // Each template child carries the tool name as its first attribute and its style as
            // child nodes. A tool listed twice makes Dictionary.Add throw ArgumentException.
            xnFP = xml.SelectSingleNode("SeatingArrangement/FloorPlan/ToolBoxStyleTemplates");

            ToolBoxTools    tt;
            FloorObjectStyle    fos;
            foreach (XmlNode xnSub in xnFP.ChildNodes)
            {
                tt = (ToolBoxTools)Enum.Parse(typeof(ToolBoxTools), 
                    xnSub.Attributes[0].Value);
                fos = ParseStyle(xnSub);

                fpi.ToolboxFloorObjectTemplates.Add(tt, fos);
            } 

            // Floor Objects
            // Nodes: FloorObject (FloorObject Id is used to link SeatedAtTable)
            xnFP = xml.SelectSingleNode("SeatingArrangement/FloorPlan/FloorObjects");
            fpi.FloorObjects = new FloorObjectCollection();
            FloorObject fo;
            // One factory serves every floor object in this load and is passed to ReadFloorObject
            // for each node.
            FloorObjectFactory foFactory = new FloorObjectFactory();
            foreach (XmlNode xnSub in xnFP.ChildNodes)
            {
                fo = ReadFloorObject (xnSub, foFactory);
                fpi.FloorObjects.Add(fo);
            }

            // BackgroundImage
            xnFP = xml.SelectSingleNode("SeatingArrangement/FloorPlan/BackgroundImage");
            // The background image is optional. With a zero or negative width or height, the
            // element's content is ignored and BackgroundImage keeps whatever FloorPlanInfo set.
            if (xnFP != null)
            {
                int w = Convert.ToInt32(xnFP.Attributes["Width"].InnerText);
                int h = Convert.ToInt32(xnFP.Attributes["Height"].InnerText);

                if ((w > 0) && (h>0))
                {
                    // The element text is base64 image data. The MemoryStream is not disposed
                    // because an Image made by Image.FromStream needs its stream open for the
                    // image's lifetime.
                    Byte[] by = Convert.FromBase64String(xnFP.InnerText);
                    MemoryStream mem = new MemoryStream(by);
                    Image im = Image.FromStream(mem);
                    if (im != null)
                        fpi.BackgroundImage = im;
                }
            }

            return fpi;
        }
        /// <summary>
        /// Passes false for doPreserveFloorObjectIds; LoadEvent reads its floor plan through this
        /// overload.
        /// </summary>
        public static FloorPlanInfo    ReadFloorPlanInfo   (XmlDocument xml)
        {
            return ReadFloorPlanInfo(xml, false);
        }
        /// <summary>
        /// Reads one floor object node. ID and Type are attributes, and the other fields are child
        /// elements. All are required except Angle and, for tables, NumberOfSeats; when those are
        /// absent, the factory-created object keeps its own values.
        /// </summary>
        public static FloorObject      ReadFloorObject     (XmlNode xn, FloorObjectFactory factory)
        {
            FloorObject fo;

            int id = Convert.ToInt32 (xn.Attributes["ID"].InnerText);
            FloorObjectType type = (FloorObjectType)Enum.Parse(typeof(FloorObjectType), 
                xn.Attributes["Type"].InnerText);

            // Use factory to create object with unique ID
            fo = factory.Create (type, id);

            fo.Name = xn["Name"].InnerText;
            // Reads the four bounds attributes by name, so their order in the file does not matter
            // here.
            fo.UnscaledBounds = new Rectangle  (
                Convert.ToInt32(xn["UnscaledBounds"].Attributes["Left"].Value),
                Convert.ToInt32(xn["UnscaledBounds"].Attributes["Top"].Value),
                Convert.ToInt32(xn["UnscaledBounds"].Attributes["Width"].Value),
                Convert.ToInt32(xn["UnscaledBounds"].Attributes["Height"].Value)
                );
            fo.Layer = (FloorPlanLayer)  Enum.Parse(typeof(FloorPlanLayer), 
                xn["Layer"].InnerText);
            fo.Direction = (Direction2D)  Enum.Parse(typeof(Direction2D), 
                xn["Direction"].InnerText);
            if (xn["Angle"] != null)
            {
                fo.Angle = Convert.ToInt32 (xn["Angle"].InnerText);
            }
            fo.IsAnchored = Convert.ToBoolean (xn["IsAnchored"].InnerText);
            fo.IsVisible = Convert.ToBoolean (xn["IsVisible"].InnerText);
            fo.Style = ParseStyle (xn["Style"]);

            // Only tables read a seat count, and the as-cast relies on the factory returning a
            // SeaterFloorObject for FloorObjectType.Table.
            if (type == FloorObjectType.Table)
            {
                SeaterFloorObject sfo = fo as SeaterFloorObject;
                if (xn["NumberOfSeats"] != null) // in case version is older and doesn't have this tag
                    sfo.NumSeats = Convert.ToInt32 (xn["NumberOfSeats"].InnerText);
            }

            return fo;
        }

        /// <summary>
        /// Builds the guest list from SeatingArrangement/Guests, with one GuestParty per child
        /// node, each filled from its own GuestsInfo entries. SeatedAtTable is only stored here;
        /// LoadEvent uses it later to place guests at tables.
        /// </summary>
        public static GuestPartyList   ReadGuestPartyList  (XmlDocument xml)
        {
            XmlNode xnGuests;
            GuestPartyList gl = new GuestPartyList();

            xnGuests = xml.SelectSingleNode("SeatingArrangement/Guests");

            foreach (XmlNode xn in xnGuests.ChildNodes)
            {
                string name = xn.Attributes["Name"].Value;
                int groupsize = Convert.ToInt32 (xn.Attributes["GroupSize"].Value);

                AgeGroup ag = AgeGroup.Adults;
                // A missing AgeGroup attribute throws inside the try, and the party falls back to
                // Adults.
                try
                {
                    ag = (AgeGroup)Enum.Parse(typeof(AgeGroup), xn.Attributes["AgeGroup"].Value);
                }
                catch
                {
                    // Old format: AgeGroup not specified. Default = Adults
                    ag = AgeGroup.Adults;
                }
                // RemoveAll empties the party right after construction, so its members come only
                // from the saved GuestsInfo entries added below.
                GuestParty gp = new GuestParty(name, groupsize, 0);

                gp.RemoveAll();
                gp.AgeGroup = ag;
                // PrimaryGroup, SocialGroup, SeatingPreferences, IsRsvp and ContactInfo are
                // required child elements; a missing one throws NullReferenceException.
                gp.PrimaryGroup = xn["PrimaryGroup"].InnerText;
                gp.SocialGroup = xn["SocialGroup"].InnerText;
                gp.SeatingPreferences = (SeatingPreferences)Enum.Parse(typeof(SeatingPreferences), 
                    xn["SeatingPreferences"].InnerText);
                gp.IsRsvp = Convert.ToBoolean(xn["IsRsvp"].InnerText);
                gp.ContactInfo = ParseContact (xn["ContactInfo"]);

                // Enumerating an XmlNode yields its child nodes, here one per guest in the party.
                foreach (XmlNode xnGuestInfo in xn["GuestsInfo"]) // BEGIN GuestInfo Loop
                {
                    AgeGroup age = (AgeGroup)Enum.Parse(typeof(AgeGroup), 
                        xnGuestInfo["AgeGroup"].InnerText);
                    string n = xnGuestInfo.Attributes["Name"].Value;
                    GuestInfo gi = new GuestInfo (gp, age, n);
                    gi.Comments = xnGuestInfo["Comments"].InnerText;
                    // Holds a floor object ID; LoadEvent treats any value above zero as a seat
                    // assignment.
                    gi.SeatedAtTable = Convert.ToInt32 (xnGuestInfo["SeatedAtTable"].InnerText);
                    // Applied last, because the Comments and SeatedAtTable setters clear IsDefault.
                    if (xnGuestInfo.Attributes["IsDefault"] != null)
                        gi.IsDefault = bool.Parse(xnGuestInfo.Attributes["IsDefault"].Value);
                    gp.Add (gi);                    
                } // END GuestInfo Loop
                gl.AddGuestParty (gp);
            }

            return gl;
        }
        /// <summary>
        /// Reads meals by position. In each child of SeatingArrangement/Meals, the first child
        /// node's text goes to the MealInfo constructor and the second becomes Description. The
        /// Meals node must exist; an empty one yields an empty list because FirstChild is then
        /// null.
        /// </summary>
        public static List<MealInfo>   ReadMealsInfo       (XmlDocument xml)
        {
            XmlNode xnMeals;

            List<MealInfo> result = new List<MealInfo>();
            xnMeals = xml.SelectSingleNode("SeatingArrangement/Meals");
            xnMeals = xnMeals.FirstChild;

            while (xnMeals != null)
            {
                MealInfo mi = new MealInfo(xnMeals.ChildNodes[0].InnerText);
                mi.Description = xnMeals.ChildNodes[1].InnerText;
                result.Add (mi);

                xnMeals = xnMeals.NextSibling;
            }

            return result;
        }
        /// <summary>
        /// Turns each child element into a name/value pair from its InnerText. A repeated element
        /// name keeps only its last value because the indexer setter replaces rather than appends:
        /// &lt;a&gt;1&lt;/a&gt;&lt;a&gt;2&lt;/a&gt; gives a = "2".
        /// </summary>
        public static NameValueCollection GetNameValueCollection(XmlNode parentNode)
        {
            NameValueCollection nv = new NameValueCollection();

            foreach (XmlNode xn in parentNode.ChildNodes)
            {
                nv[xn.Name] = xn.InnerText;
            }

            return nv;
        }
        public static XmlDocument      GetXmlDocument      (string path)
        {
            XmlDocument xml = new XmlDocument();
            // With no resolver, the document does not fetch external resources such as DTDs or
            // entities while loading.
            xml.XmlResolver = null;
            xml.Load(path);
            return xml;
        }
        /// <summary>
        /// Loads a complete event file. Order matters here: Defaults are read before the table seat
        /// fix-up because GetDefaultInt depends on them, and the floor plan and guests must both
        /// exist before the final loop seats guests by table ID.
        /// </summary>
        public static EventInfo        LoadEvent           (string path)
        {
            EventInfo ei = new EventInfo();
            XmlNode xn;

            XmlDocument xml = GetXmlDocument (path);
            xn = xml.SelectSingleNode("SeatingArrangement/Event");

            foreach (XmlNode xnSub in xn.ChildNodes)
            {
                // Child elements whose names are not listed are ignored. DateTime.Parse reads
                // dates with the current culture's format.
                switch (xnSub.Name)
                {
                    case "Address":         ei.Location     = ParseAddress(xnSub); break;
                    case "DateTime":        ei.DateTime     = DateTime.Parse(xnSub.InnerText); break;
                    case "GUID":            ei.EventId      = new Guid(xnSub.InnerText); break;
                    case "Name":            ei.Name         = xnSub.InnerText; break;
                    case "EventType":       ei.EventType    = (EventType)Enum.Parse(typeof(EventType), xnSub.InnerText); break;
                    case "RsvpBy":          ei.DateRsvpBy   = DateTime.Parse(xnSub.InnerText); break;
                }
            }

            // EventDefaults
            xn = xml.SelectSingleNode("SeatingArrangement/Event/Defaults");
            // Cleared first, so the file's entries are applied through SetDefault, keyed by
            // element name.
            ei.ClearDefaults();
            foreach (XmlNode xnSub in xn.ChildNodes)
            {
                ei.SetDefault (xnSub.Name, xnSub.InnerText);
            }

            // Primary Groups
            xn = xml.SelectSingleNode("SeatingArrangement/Event/PrimaryGroups");
            // Cleared so the list holds only the groups read from the file.
            ei.PrimaryGroups.Clear();
            foreach (XmlNode xnSub in xn.ChildNodes)
            {
                PrimaryGroup pg;
                pg = ParsePrimaryGroup(xnSub);
                ei.PrimaryGroups.Add(pg);
            }

            // Host
            xn = xml.SelectSingleNode("SeatingArrangement/Host");

            // Host is read from a sibling of Event under the root, not from inside Event.
            foreach (XmlNode xnSub in xn.ChildNodes)
            {
                switch (xnSub.Name)
                {
                    case "Name":    ei.HostName     = xnSub.InnerText; break;
                    case "Phone":   ei.HostPhone    = xnSub.InnerText; break;
                    case "Fax":     ei.HostFax      = xnSub.InnerText; break;
                    case "Email":   ei.HostEmail    = xnSub.InnerText; break;
                    case "Address": ei.HostAddress  = ParseAddress(xnSub); break;
                }
            }

            // Meals
            ei.Meals = ReadMealsInfo(xml);

            // FloorPlan
            ei.FloorPlanInfo = ReadFloorPlanInfo(xml);

            // Handle the case where older versions were saved with
            // 10 as the NumSeats instead of the default, which varies
            // depending on the Shape of the table
            List<FloorObject> tables = new List<FloorObject>(ei.FloorPlanInfo.FloorObjects.GetFloorObjects(FloorObjectType.Table));
            // Only a table with exactly 10 seats is adjusted: Rectangle takes TABLE_RECT_SEATS and
            // Round takes TABLE_OVAL_SEATS, while other shapes keep 10. For example, a round table
            // saved with 10 and an oval default of 8 ends up with 8.
            foreach (FloorObject fo in tables)
            {
                SeaterFloorObject sfo = fo as SeaterFloorObject;
                if (sfo != null)
                {
                    if (sfo.NumSeats == 10)
                    {
                        switch (sfo.Shape)
                        {
                            case FloorObjectShape.Rectangle: sfo.NumSeats = ei.GetDefaultInt(EventInfo.TABLE_RECT_SEATS); break;
                            case FloorObjectShape.Round: sfo.NumSeats = ei.GetDefaultInt(EventInfo.TABLE_OVAL_SEATS); break;
                        }
                    }
                }
            }

            // Guests
            ei.Guests = ReadGuestPartyList(xml);

            // Assign the seats now that we have loaded all Guests and FloorObjects
            foreach (GuestParty gp in ei.Guests)
            {
                foreach (GuestInfo gi in gp.GuestsInfo)
                {
                    // A value of zero or below means the guest is unseated. An ID that matches no
                    // floor object, or one that is not a SeaterFloorObject, is skipped without
                    // error.
                    if (gi.SeatedAtTable > 0)
                    {
                        SeaterFloorObject sfo = ei.FloorPlanInfo.FloorObjects.GetFloorObjectById(gi.SeatedAtTable) as SeaterFloorObject;
                        if (sfo != null)
                        {
                            sfo.SeatGuest(gi);
                        }
                    }
                }
            }
            return ei;
        }
        /// <summary>
        /// Reads only the floor plan from a file and applies the same resolver setting as
        /// GetXmlDocument.
        /// </summary>
        public static FloorPlanInfo    LoadFloorPlanInfo   (string path, bool doPreserveFloorObjectIds)
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.Load(path);
            return ReadFloorPlanInfo(xml, doPreserveFloorObjectIds);
        }
        /// <summary>
        /// Name is optional. Address, City, State, Zip and Country are required, and a missing one
        /// throws NullReferenceException.
        /// </summary>
        public static AddressInfo      ParseAddress        (XmlNode addressNode)
        {
            AddressInfo ai = new AddressInfo();

            XmlNode xn = addressNode["Name"];
            if (xn != null)
                ai.Name = xn.InnerText;

            xn = addressNode["Address"];
            ai.Address = xn.InnerText;

            xn = addressNode["City"];
            ai.City = xn.InnerText;

            xn = addressNode["State"];
            ai.State = xn.InnerText;

            xn = addressNode["Zip"];
            ai.Zip = xn.InnerText;

            xn = addressNode["Country"];
            ai.Country = xn.InnerText;

            return ai;
        }
        /// <summary>
        /// All five children are required, and the Address child is read through ParseAddress.
        /// </summary>
        public static ContactInfo      ParseContact        (XmlNode contactNode)
        {
            ContactInfo ci = new ContactInfo();

            ci.Address = ParseAddress (contactNode["Address"]);
            ci.Phone1 = contactNode["Phone1"].InnerText;
            ci.Phone2 = contactNode["Phone2"].InnerText;
            ci.Fax = contactNode["Fax"].InnerText;
            ci.Email = contactNode["Email"].InnerText;

            return ci;
        }
        /// <summary>
        /// Colors are stored by name and resolved with Color.FromName. Type is optional; without
        /// it, FloorObjectType keeps FloorObjectStyle's initial value. Font attributes are
        /// positional: family, then size in points read with the current culture's number format,
        /// then FontStyle.
        /// </summary>
        public static FloorObjectStyle ParseStyle          (XmlNode styleNode)
        {
            FloorObjectStyle fos = new FloorObjectStyle();
            fos.BackColor = Color.FromName (styleNode["BackColor"].InnerText);
            fos.ForeColor = Color.FromName (styleNode["ForeColor"].InnerText);
            fos.PattColor = Color.FromName (styleNode["PattColor"].InnerText);
            fos.Pattern = (FloorObjectPattern)Enum.Parse(typeof(FloorObjectPattern),
                styleNode["Pattern"].InnerText);
            fos.LabelColor = Color.FromName (styleNode["LabelColor"].InnerText);
            if (styleNode["Type"] != null)
            fos.FloorObjectType = (FloorObjectType)Enum.Parse (typeof(FloorObjectType), 
                styleNode["Type"].InnerText);
            fos.Shape = (FloorObjectShape)Enum.Parse (typeof(FloorObjectShape), 
                styleNode["Shape"].InnerText);
            fos.Font = new Font ( styleNode["Font"].Attributes[0].Value,
                Convert.ToSingle(styleNode["Font"].Attributes[1].Value),
                (FontStyle) Enum.Parse(typeof(FontStyle), styleNode["Font"].Attributes[2].Value));
            fos.FloorSize = new Size (
                Convert.ToInt32(styleNode["Size"].Attributes["Width"].Value),
                Convert.ToInt32(styleNode["Size"].Attributes["Height"].Value));
            return fos;
        }
        /// <summary>
        /// Reads the Name and Color attributes, with the color stored by name.
        /// </summary>
        public static PrimaryGroup     ParsePrimaryGroup   (XmlNode xn)
        {
            string groupName = xn.Attributes["Name"].Value;
            string colorTxt = xn.Attributes["Color"].Value;

            return new PrimaryGroup (groupName, Color.FromName(colorTxt));
        }



        public static string ProductName            { get { return "Seating Arrangement for Weddings"; } }
        public static string VersionFull            { get { return string.Format ("{0}.{1}", Version, Build); } }
        /// <summary>
        /// The MailAddress constructor throws for null, empty or malformed input, and any exception
        /// yields false.
        /// </summary>
        public static bool   IsValidEmailAddress    (string emailAddress)
        {
            bool ret = false;

            try
            {
                System.Net.Mail.MailAddress ma = new System.Net.Mail.MailAddress(emailAddress);
                ret = true;
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        private static string cpuId;
        public static string CpuId
        {
            get
            {
                // IsNullOrEmpty is the cache test, so when no ID was found, the stored empty
                // string does not count as cached and WMI is queried again on the next read.
                if (string.IsNullOrEmpty(cpuId))
                {
                    // Uses first CPU ID it finds. Don't know why there are occasionally more
                    // than 1 (or why some machines have 0 when we asked for 1).

                    // First try Processor Id. not all machines have this
                    ManagementObjectSearcher moS;
                    moS = new ManagementObjectSearcher(string.Format("SELECT * FROM {0}", "Win32_Processor"));
                    foreach (ManagementObject CPU_mo in moS.Get())
                    {
                        // Takes ProcessorId from the Win32_Processor instances in enumeration
                        // order and stops at the first non-null value.
                        cpuId = CPU_mo["ProcessorId"].ToString();
                        Console.WriteLine(">> [{0}]", cpuId);
                        if (cpuId != null)
                        {
                            break;
                        }
                    }

                    if (cpuId == null)
                        cpuId = string.Empty;
                }

                return cpuId;
            }
        }

        private static string macAddr;
        public static string MacAddr
        {
            get
            {
                // Uses the same caching as CpuId, so an empty result also triggers a fresh WMI
                // query on every read.
                if (string.IsNullOrEmpty(macAddr))
                {
                    ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                    ManagementObjectCollection moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        // Uses the first adapter whose IPEnabled is true; adapters without IP are
                        // skipped.
                        if ((bool)mo["IPEnabled"] == true)
                        {
                            macAddr = mo["MacAddress"].ToString();
                            break;
                        }
                    }
                

                    // Colons are stripped from the address, so "AA:BB" becomes "AABB".
                    if (macAddr == null)
                        macAddr = string.Empty;
                    else
                        macAddr = macAddr.Replace(":", "");
                }

                return macAddr;
            }
        }

        /// <summary>
        /// Joins the MAC value with the CPU ID, e.g. MAC "AABB" and CPU "X1" give "AABB-X1". With
        /// no CPU ID it is the MAC alone, and with neither it is an empty string.
        /// </summary>
        public static string MachineID
        {
            get
            {
                string id = MacAddr;
                if (!string.IsNullOrEmpty(CpuId))
                    id = id + "-" + CpuId;
                return id;
            }
        }
        public static string CalculateMd5Hash(string input)
        {
            // step 1, calculate MD5 hash from input
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // Encoding.Default depends on platform and system settings, so non-ASCII input can
            // give different bytes, and a different hash, on different machines.
            byte[] inputBytes = System.Text.Encoding.Default.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);

            // step 2, convert byte array to hex string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, so the result is always 32
                // characters.
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Inserts a space before each uppercase letter except at the very start, and turns
        /// underscores into spaces. "SelectionArrow" gives "Selection Arrow". "Two_Words" gives
        /// "Two  Words" with two spaces, one from the underscore and one before the capital W.
        /// </summary>
        public static string SpaceStringByCase(string input)
        {
            StringBuilder sb = new StringBuilder(input.Length);

            foreach (char c in input)
            {
                if (Char.IsUpper(c) && sb.Length > 0)
                    sb.Append(' ');
                if (c == '_')
                    sb.Append(' ');
                else
                    sb.Append(c);
            }

            return sb.ToString();
        }

    }
}
