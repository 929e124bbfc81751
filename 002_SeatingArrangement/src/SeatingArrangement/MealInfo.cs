using System;

namespace SeatingArrangement
{
    /// <summary>
    /// A main course offered at the event. Two meals are equal when name and description match,
    /// and they sort by name, then description, which is how EventInfo.Meals tells a changed
    /// list from an unchanged one.
    /// </summary>
    public class MealInfo : IComparable
    {
        private string name;
        private string description = "";

        public MealInfo(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int CompareTo(object obj)
        {
            MealInfo that = obj as MealInfo;
            if (that == null)
                return 1;

            int ret = string.Compare(name, that.name);
            if (ret == 0)
                ret = string.Compare(description, that.description);
            return ret;
        }

        public override bool Equals(object obj)
        {
            MealInfo that = obj as MealInfo;
            if (that == null)
                return false;

            return name == that.name && description == that.description;
        }

        public override int GetHashCode()
        {
            return string.Format("{0}\n{1}", name, description).GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }
}
