using System.Collections.Generic;

using TagSourceLibrary.Data;

namespace TagSourceLibrary.PLC
{
    /// <summary>
    /// A PLC data type (scalar or structure) that turns a named item of its type into the tag a provider hands on.
    /// </summary>
    public class DataType
    {
        private const string IndexSuffix = "[%%i%%]";
        private const string MemberAddressSuffix = ".%%mcurl%%";
        private const string MemberItemSuffix = ".%%m%%";
        private const string UrlOptions = "/1/0/ReadWrite/Auto/";

        private Dictionary<string, DataType> types;
        private string addressPrefix;
        private string sanitizationPrefix;
        private string deviceName;
        private object context;

        public DataType(Dictionary<string, DataType> types, string addressPrefix, string sanitizationPrefix, string deviceName, object context)
        {
            this.types = types;
            this.addressPrefix = addressPrefix;
            this.sanitizationPrefix = sanitizationPrefix;
            this.deviceName = deviceName;
            this.context = context;
        }

        public string Name { get; set; }

        public TagType Type { get; set; }

        /// <summary>
        /// The members of a structure, or null for a scalar.
        /// </summary>
        public List<DataTypeMember> Members { get; set; }

        /// <summary>
        /// Appends the tag of a single item of this type to tags.
        /// </summary>
        public void GetTags(List<Tag> tags, string name)
        {
            GetTags(tags, name, null);
        }

        /// <summary>
        /// Appends the tag of an item of this type to tags; dims, when given, makes it an array of that many elements.
        /// </summary>
        public void GetTags(List<Tag> tags, string name, int[] dims)
        {
            // Exactly one tag is appended, even for a structure or an array.
            Tag tag = new Tag();
            tag.SourceName = name;
            // name must be non-empty because name[0] is read. A leading digit gets the
            // sanitization prefix on browse and target names, but address and item keep the raw
            // name.
            tag.BrowseName = char.IsDigit(name[0]) ? sanitizationPrefix + name : name;
            tag.TargetName = tag.BrowseName;
            tag.Type = Type;

            string address = name;
            if (dims != null && dims.Length > 0)
            {
                // Size is the product of all dims, e.g. {2, 3} gives 6. A zero dim gives 0, the
                // same as a single value. Only one index placeholder is added, whatever the number
                // of dims.
                tag.Size = 1;
                foreach (int dim in dims)
                {
                    tag.Size *= dim;
                }
                address += IndexSuffix;
            }

            // item is copied before the structure suffix, so address and item end in different
            // member placeholders.
            string item = address;
            if (Type == TagType.Structure)
            {
                tag.StructureName = Name;
                address += MemberAddressSuffix;
                item += MemberItemSuffix;
            }

            tag.CommUrl = addressPrefix + deviceName + "/" + address + UrlOptions + item;
            tags.Add(tag);
        }
    }
}
