namespace TagSourceLibrary.Data
{
    /// <summary>
    /// The kind of value a tag holds.
    /// </summary>
    public enum TagType
    {
        Integer,
        Real,
        Boolean,
        String,
        /// <summary>
        /// Only Structure makes DataType set StructureName and the member placeholders.
        /// </summary>
        Structure
    }
}
