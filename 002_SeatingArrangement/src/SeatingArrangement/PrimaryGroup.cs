using System;
using System.Drawing;
using System.Xml;

namespace SeatingArrangement
{
    /// <summary>
    /// One side of the event, such as the bride's or the groom's guests, with the colour its
    /// guests' seats are painted in. Parties refer to a group by its name.
    /// </summary>
    public class PrimaryGroup
    {
        /// <summary>
        /// Returned when no group has the name asked for; its seats are painted gray.
        /// </summary>
        public static readonly PrimaryGroup Empty = new PrimaryGroup("", Color.Gray);

        private string name;
        private Color color;
        private Brush brush;

        public PrimaryGroup(string name, Color color)
        {
            this.name = name;
            this.Color = color;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Saved by name, so only named colours survive a save and reload.
        /// </summary>
        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                brush = new SolidBrush(color);
            }
        }

        public Brush Brush
        {
            get { return brush; }
        }

        public void WriteXml(XmlWriter xw)
        {
            xw.WriteStartElement("PrimaryGroup");
            DataStore.WriteXmlAttribute(xw, "Name", name);
            DataStore.WriteXmlAttribute(xw, "Color", color.Name);
            xw.WriteEndElement();
        }

        /// <summary>
        /// The name, which is what a party stores when a group is picked from a list.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
