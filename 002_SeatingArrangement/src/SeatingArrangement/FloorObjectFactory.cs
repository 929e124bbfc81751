namespace SeatingArrangement
{
    /// <summary>
    /// Creates floor objects of the class that fits each type. IDs start at 1 (0 means "not
    /// seated") and are unique across every factory, because the counter is static and moves past
    /// each stored ID that is loaded.
    /// </summary>
    public class FloorObjectFactory
    {
        private static int nextId = 1;

        public FloorObject Create(FloorObjectType type)
        {
            return Create(type, nextId);
        }

        /// <summary>
        /// Keeps the given ID, which guests refer to through SeatedAtTable.
        /// </summary>
        public FloorObject Create(FloorObjectType type, int id)
        {
            if (id >= nextId)
                nextId = id + 1;

            FloorObject fo;
            switch (type)
            {
                case FloorObjectType.Table:
                    fo = new SeaterFloorObject(id);
                    break;
                case FloorObjectType.Bar:
                    fo = new BarFloorObject(id);
                    break;
                case FloorObjectType.BuffetTable:
                    fo = new BuffetFloorObject(id);
                    break;
                case FloorObjectType.Stage:
                    fo = new StageFloorObject(id);
                    break;
                case FloorObjectType.Wall:
                    fo = new WallFloorObject(id);
                    break;
                default:
                    fo = new StaticFloorObject(id);
                    fo.Type = type;
                    fo.Name = getDefaultName(type);
                    break;
            }
            return fo;
        }

        private static string getDefaultName(FloorObjectType type)
        {
            switch (type)
            {
                case FloorObjectType.DanceFloor:
                    return "Dance Floor";
                case FloorObjectType.TextLabel:
                    return "Text";
                default:
                    return type.ToString();
            }
        }
    }
}
