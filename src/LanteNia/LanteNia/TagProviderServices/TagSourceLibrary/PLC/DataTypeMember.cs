namespace TagSourceLibrary.PLC
{
    /// <summary>
    /// A member of a structured PLC data type.
    /// </summary>
    public class DataTypeMember
    {
        public string Name { get; set; }

        /// <summary>
        /// This refers to a DataType object directly, not to a name looked up in the types
        /// dictionary.
        /// </summary>
        public DataType Type { get; set; }

        /// <summary>
        /// The array dimensions of the member, or null for a single value.
        /// </summary>
        public int[] Dimensions { get; set; }
    }
}
