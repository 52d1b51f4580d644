namespace TagSourceLibrary.Data
{
    /// <summary>
    /// A tag handed on by a tag provider, with the comm URL that reaches it on its device.
    /// </summary>
    public class Tag
    {
        public string BrowseName { get; set; }

        /// <summary>
        /// This is the name as given, which the comm URL uses. BrowseName and TargetName get the
        /// sanitization prefix when it starts with a digit.
        /// </summary>
        public string SourceName { get; set; }

        public string TargetName { get; set; }

        public string CommUrl { get; set; }

        /// <summary>
        /// The name of the structure type, or null for a scalar tag.
        /// </summary>
        public string StructureName { get; set; }

        public TagType Type { get; set; }

        /// <summary>
        /// The number of elements of an array tag, 0 for a single value.
        /// </summary>
        public int Size { get; set; }
    }
}
