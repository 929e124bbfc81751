namespace SeatingArrangement.Properties
{
    /// <summary>
    /// The two grid images under the Properties.Resources name GuestPartiesGridView uses; they
    /// come from SeatingArrangement.Resources.
    /// </summary>
    internal static class Resources
    {
        internal static System.Drawing.Bitmap IconBlank16
        {
            get { return global::SeatingArrangement.Resources.IconBlank16; }
        }

        internal static System.Drawing.Bitmap IconCheckMark16
        {
            get { return global::SeatingArrangement.Resources.IconCheckMark16; }
        }
    }
}
