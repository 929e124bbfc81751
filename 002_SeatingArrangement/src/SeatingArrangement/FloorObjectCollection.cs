using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace SeatingArrangement
{
    /// <summary>
    /// The floor objects of a plan, in drawing order within each layer. Adding or removing an
    /// object raises CollectionModified with the collection as sender.
    /// </summary>
    public class FloorObjectCollection : IEnumerable<FloorObject>
    {
        private List<FloorObject> list = new List<FloorObject>();

        public event EventHandler CollectionModified;

        public int Count
        {
            get { return list.Count; }
        }

        public FloorObject this[int index]
        {
            get { return list[index]; }
        }

        public void Add(FloorObject fo)
        {
            // Duplicates are not checked, so the same object can be added twice and is then listed
            // twice.
            list.Add(fo);
            OnCollectionModified();
        }

        public void Remove(FloorObject fo)
        {
            // Removes only the first occurrence. An object not in the list raises no event.
            if (list.Remove(fo))
                OnCollectionModified();
        }

        public bool Contains(FloorObject fo)
        {
            return list.Contains(fo);
        }

        public FloorObject[] GetFloorObjects(FloorObjectType type)
        {
            // Returns a new array each call, which is empty when no object has the type.
            return list.FindAll(delegate(FloorObject fo) { return fo.Type == type; }).ToArray();
        }

        /// <summary>
        /// Returns null when no object has the ID.
        /// </summary>
        public FloorObject GetFloorObjectById(int id)
        {
            // When IDs repeat, the first match in list order is returned.
            return list.Find(delegate(FloorObject fo) { return fo.ID == id; });
        }

        public void WriteXml(XmlWriter xw)
        {
            // Objects are written in list order.
            foreach (FloorObject fo in list)
                fo.WriteXml(xw);
        }

        /// <summary>
        /// Adding or removing while enumerating makes the list enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<FloorObject> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        private void OnCollectionModified()
        {
            if (CollectionModified != null)
                CollectionModified(this, EventArgs.Empty);
        }
    }
}
