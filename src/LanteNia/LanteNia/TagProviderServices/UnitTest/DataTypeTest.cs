/*
 * MSTest unit tests for DataType.GetTags, the method that turns a named variable of a given data
 * type into Tag records. MyClassInitialize runs once and fills the static Types registry with four
 * scalar types (Integer, Real, Boolean, String) and three structure types (TIMER, TASK, PID) built
 * from scalar members. Each test looks a type up by name, calls GetTags into an empty list, and
 * compares the first returned tag, field by field, with a hand-built expected Tag. The cases cover
 * scalar tags, structure tags whose CommUrl carries member placeholders, a name that starts with a
 * digit, and one- and two-dimensional arrays.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;

using TagSourceLibrary.Data;
using TagSourceLibrary.PLC;
using DoMoreTagProvider;


namespace UnitTest
{
    /// <summary>
    ///This is a test class for DataTypeTest and is intended
    ///to contain all DataTypeTest Unit Tests
    ///</summary>
    [TestClass()]
    public class DataTypeTest
    {

        /// <summary>
        /// Registry shared by every test in the class; it is filled only by MyClassInitialize and
        /// only read afterwards. The same dictionary is passed into every DataType constructor.
        /// Dictionary.Add throws on a duplicate key, so each type name may be added once.
        /// </summary>
        private static Dictionary<string, DataType> Types = new Dictionary<string, DataType>();

        /// <summary>
        /// Backing field for TestContext, which the test framework assigns; no test in this class
        /// reads it.
        /// </summary>
        private TestContext testContextInstance;

        public DataTypeTest()
        {
        }

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }

        //Use ClassInitialize to run code before running the first test in the class
        [ClassInitialize()]
        public static void MyClassInitialize(TestContext testContext)
        {

            DataType type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1",null);
            type.Name = "Integer";
            type.Type = TagType.Integer;
            // The key is what the tests pass to TryGetValue, so renaming a type here breaks the
            // lookup in its test.
            Types.Add(type.Name, type);

            type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            type.Name = "Real";
            type.Type = TagType.Real;
            Types.Add(type.Name, type);


            type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            type.Name = "Boolean";
            type.Type = TagType.Boolean;
            Types.Add(type.Name, type);

            type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            type.Name = "String";
            type.Type = TagType.String;
            Types.Add(type.Name, type);

            // TIMER is a Structure with five members: one Integer (Acc) and four Boolean flags.
            // GetFirstHeapItemTagsTest uses it.
            type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            type.Name = "TIMER";
            type.Type = TagType.Structure;
            // A single variable is reused for every member; each assignment creates a new
            // DataTypeMember, so the members added to a list are distinct objects.
            DataTypeMember member;

            member = new DataTypeMember();
            // Null Dimensions makes every member here a scalar, not an array.
            member.Dimensions = null;
            // Member types are separate DataType instances that are never added to Types, so only
            // the structure itself can be looked up by name; "SIGNED_INT_32" and "DESCRETE" are
            // names only on these member types.
            member.Type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            member.Name = "Acc";
            member.Type.Type = TagType.Integer;
            member.Type.Name = "SIGNED_INT_32";
            // The Members list is created when the first member is added, and later members append
            // to it; each structure below repeats this for its own first member.
            type.Members = new List<DataTypeMember>();
            type.Members.Add(member);

            member = new DataTypeMember();
            member.Dimensions = null;
            member.Type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            member.Type.Type = TagType.Boolean;
            member.Type.Name = "DESCRETE";
            member.Name = "Done";
            type.Members.Add(member);

            member = new DataTypeMember();
            member.Dimensions = null;
            member.Type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            member.Type.Type = TagType.Boolean;
            member.Type.Name = "DESCRETE";
            member.Name = "Zero";
            type.Members.Add(member);

            member = new DataTypeMember();
            member.Dimensions = null;
            member.Type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            member.Type.Type = TagType.Boolean;
            member.Type.Name = "DESCRETE";
            member.Name = "Timing";
            type.Members.Add(member);

            member = new DataTypeMember();
            member.Dimensions = null;
            member.Type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            member.Type.Type = TagType.Boolean;
            member.Type.Name = "DESCRETE";
            member.Name = "Reset";
            type.Members.Add(member);


            // The registry holds a reference to this object, so reassigning the type variable
            // below leaves the TIMER entry unchanged.
            Types.Add(type.Name, type);

            // TASK has two Boolean members. GetThirdHeapItemTagsTest and Memoryblock use it.
            type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            type.Name = "TASK";
            type.Type = TagType.Structure;

            member = new DataTypeMember();
            member.Dimensions = null;
            member.Type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            member.Name = "Once";
            member.Type.Type = TagType.Boolean;
            member.Type.Name = "DESCRETE";
            type.Members = new List<DataTypeMember>();
            type.Members.Add(member);

            member = new DataTypeMember();
            member.Dimensions = null;
            member.Type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            member.Type.Type = TagType.Boolean;
            member.Type.Name = "DESCRETE";
            member.Name = "Continuous";
            type.Members.Add(member);

            Types.Add(type.Name, type);

            // PID has two Real members (PV, SP) and one Boolean (AutoTuningErr).
            // GetSecondHeapItemTagsTest uses it.
            type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            type.Name = "PID";
            type.Type = TagType.Structure;

            member = new DataTypeMember();
            member.Dimensions = null;
            member.Type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            member.Name = "PV";
            member.Type.Type = TagType.Real;
            member.Type.Name = "FLOATING_PT_32";
            type.Members = new List<DataTypeMember>();

            type.Members.Add(member);

            member = new DataTypeMember();
            member.Dimensions = null;
            member.Type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            member.Name = "SP";
            member.Type.Type = TagType.Real;
            member.Type.Name = "FLOATING_PT_32";
            type.Members.Add(member);         

            member = new DataTypeMember();
            member.Dimensions = null;
            member.Type = new DataType(Types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            member.Type.Type = TagType.Boolean;
            member.Type.Name = "DESCRETE";
            member.Name = "AutoTuningErr";
            type.Members.Add(member);

            Types.Add(type.Name, type);

        }

        /// <summary>
        ///A test for GetTags
        ///</summary>
        [TestMethod()]
        public void IntegerTagsTest()
        {
            // tags1 holds the expected tag built by hand, and tags2 receives whatever GetTags
            // appends; the asserts compare the two lists at index 0.
            List<Tag> tags1 = new List<Tag>();
            List<Tag> tags2 = new List<Tag>();
            DataType type;
            Tag tag = new Tag();
            tag.BrowseName = "Rotation";
            tag.SourceName = "Rotation";
            tag.TargetName = "Rotation";
            // Expected URL for a scalar: device, variable name, four fixed segments, then the name
            // again.
            tag.CommUrl = "SOURCE://DEV1/Rotation/1/0/ReadWrite/Auto/Rotation";
            tag.StructureName = null;
            tag.Type = TagType.Integer;
            // Without dimensions GetTags is expected to give Size 0.
            tag.Size = 0;
            tags1.Add(tag);
            // TryGetValue leaves type null when the key is missing, and GetTags would then throw a
            // NullReferenceException. This works because MyClassInitialize added "Integer".
            Types.TryGetValue("Integer", out type);
            // The two-argument overload is the non-array form.
            type.GetTags(tags2, "Rotation");
            // Only the first tag is checked. A GetTags that also appended extra tags after index 0
            // would still pass.
            Assert.AreEqual<string>(tags2[0].SourceName, tags1[0].SourceName);
            Assert.AreEqual<string>(tags2[0].TargetName, tags1[0].TargetName);
            Assert.AreEqual<string>(tags2[0].CommUrl, tags1[0].CommUrl);
            Assert.AreEqual<string>(tags2[0].BrowseName, tags1[0].BrowseName);
            Assert.AreEqual<int>(tags2[0].Size, tags1[0].Size);
            // Assert.AreEqual treats two nulls as equal, so a null StructureName from GetTags
            // matches the expected null for a scalar.
            Assert.AreEqual<string>(tags2[0].StructureName, tags1[0].StructureName);
            Assert.AreEqual<TagType>(tags2[0].Type, tags1[0].Type);
        }

        /// <summary>
        ///A test for GetTags
        ///</summary>
        [TestMethod()]
        public void RealTagsTest()
        {
            // Same shape as IntegerTagsTest; only the variable name and the expected TagType.Real
            // differ.
            List<Tag> tags1 = new List<Tag>();
            List<Tag> tags2 = new List<Tag>();
            DataType type;
            Tag tag = new Tag();
            tag.BrowseName = "Temperature";
            tag.SourceName = "Temperature";
            tag.TargetName = "Temperature";
            tag.CommUrl = "SOURCE://DEV1/Temperature/1/0/ReadWrite/Auto/Temperature";
            tag.StructureName = null;
            tag.Type = TagType.Real;
            tag.Size = 0;
            tags1.Add(tag);
            Types.TryGetValue("Real", out type);
            type.GetTags(tags2, "Temperature");
            Assert.AreEqual<string>(tags2[0].SourceName, tags1[0].SourceName);
            Assert.AreEqual<string>(tags2[0].TargetName, tags1[0].TargetName);
            Assert.AreEqual<string>(tags2[0].CommUrl, tags1[0].CommUrl);
            Assert.AreEqual<string>(tags2[0].BrowseName, tags1[0].BrowseName);
            Assert.AreEqual<int>(tags2[0].Size, tags1[0].Size);
            Assert.AreEqual<string>(tags2[0].StructureName, tags1[0].StructureName);
            Assert.AreEqual<TagType>(tags2[0].Type, tags1[0].Type);
        }

        /// <summary>
        ///A test for GetTags
        ///</summary>
        [TestMethod()]
        public void BooleanTagsTest()
        {
            // Same shape as IntegerTagsTest for a Boolean variable.
            List<Tag> tags1 = new List<Tag>();
            List<Tag> tags2 = new List<Tag>();
            DataType type;
            Tag tag = new Tag();
            tag.BrowseName = "B5Act";
            tag.SourceName = "B5Act";
            tag.TargetName = "B5Act";
            tag.CommUrl = "SOURCE://DEV1/B5Act/1/0/ReadWrite/Auto/B5Act";
            tag.StructureName = null;
            tag.Type = TagType.Boolean;
            tag.Size = 0;
            tags1.Add(tag);
            Types.TryGetValue("Boolean", out type);
            type.GetTags(tags2, "B5Act");
            Assert.AreEqual<string>(tags2[0].SourceName, tags1[0].SourceName);
            Assert.AreEqual<string>(tags2[0].TargetName, tags1[0].TargetName);
            Assert.AreEqual<string>(tags2[0].CommUrl, tags1[0].CommUrl);
            Assert.AreEqual<string>(tags2[0].BrowseName, tags1[0].BrowseName);
            Assert.AreEqual<int>(tags2[0].Size, tags1[0].Size);
            Assert.AreEqual<string>(tags2[0].StructureName, tags1[0].StructureName);
            Assert.AreEqual<TagType>(tags2[0].Type, tags1[0].Type);
        }

        /// <summary>
        ///A test for GetTags
        ///</summary>
        [TestMethod()]
        public void StringTagsTest()
        {
            // Same shape as IntegerTagsTest for a String variable; the expected Size is still 0
            // because no dimensions are passed.
            List<Tag> tags1 = new List<Tag>();
            List<Tag> tags2 = new List<Tag>();
            DataType type;
            Tag tag = new Tag();
            tag.BrowseName = "MyString";
            tag.SourceName = "MyString";
            tag.TargetName = "MyString";
            tag.CommUrl = "SOURCE://DEV1/MyString/1/0/ReadWrite/Auto/MyString";
            tag.StructureName = null;
            tag.Type = TagType.String;
            tag.Size = 0;
            tags1.Add(tag);
            Types.TryGetValue("String", out type);
            type.GetTags(tags2, "MyString");
            Assert.AreEqual<string>(tags2[0].SourceName, tags1[0].SourceName);
            Assert.AreEqual<string>(tags2[0].TargetName, tags1[0].TargetName);
            Assert.AreEqual<string>(tags2[0].CommUrl, tags1[0].CommUrl);
            Assert.AreEqual<string>(tags2[0].BrowseName, tags1[0].BrowseName);
            Assert.AreEqual<int>(tags2[0].Size, tags1[0].Size);
            Assert.AreEqual<string>(tags2[0].StructureName, tags1[0].StructureName);
            Assert.AreEqual<TagType>(tags2[0].Type, tags1[0].Type);
        }

        /// <summary>
        ///A test for GetTags
        ///</summary>
        [TestMethod()]
        public void GetFirstHeapItemTagsTest()
        {
            // A structure variable is expected to yield a tag for the whole structure, not for a
            // single member.
            List<Tag> tags1 = new List<Tag>();
            List<Tag> tags2 = new List<Tag>();
            DataType type;
            Tag tag = new Tag();
            tag.BrowseName = "MyHeapItem";
            tag.SourceName = "MyHeapItem";
            tag.TargetName = "MyHeapItem";
            // For a structure the URL keeps the literal tokens "%%mcurl%%" and "%%m%%" after a dot
            // where a scalar URL has the bare name; the test expects them unexpanded.
            tag.CommUrl = "SOURCE://DEV1/MyHeapItem.%%mcurl%%/1/0/ReadWrite/Auto/MyHeapItem.%%m%%";
            // StructureName is expected to be the structure type's registry name, TIMER here.
            tag.StructureName = "TIMER";
            tag.Type = TagType.Structure;
            tag.Size = 0;
            tags1.Add(tag);
            Types.TryGetValue("TIMER", out type);
            type.GetTags(tags2, "MyHeapItem");
            // Only index 0 is compared, so anything GetTags appends for the five TIMER members is
            // not checked here.
            Assert.AreEqual<string>(tags2[0].SourceName, tags1[0].SourceName);
            Assert.AreEqual<string>(tags2[0].TargetName, tags1[0].TargetName);
            Assert.AreEqual<string>(tags2[0].CommUrl, tags1[0].CommUrl);
            Assert.AreEqual<string>(tags2[0].BrowseName, tags1[0].BrowseName);
            Assert.AreEqual<int>(tags2[0].Size, tags1[0].Size);
            Assert.AreEqual<string>(tags2[0].StructureName, tags1[0].StructureName);
            Assert.AreEqual<TagType>(tags2[0].Type, tags1[0].Type);
        }

        /// <summary>
        ///A test for GetTags
        ///</summary>
        [TestMethod()]
        public void GetSecondHeapItemTagsTest()
        {
            // Same check as GetFirstHeapItemTagsTest against the PID structure, which has Real
            // members as well as a Boolean.
            List<Tag> tags1 = new List<Tag>();
            List<Tag> tags2 = new List<Tag>();
            DataType type;
            Tag tag = new Tag();
            tag.BrowseName = "HeapItem";
            tag.SourceName = "HeapItem";
            tag.TargetName = "HeapItem";
            tag.CommUrl = "SOURCE://DEV1/HeapItem.%%mcurl%%/1/0/ReadWrite/Auto/HeapItem.%%m%%";
            tag.StructureName = "PID";
            tag.Type = TagType.Structure;
            tag.Size = 0;
            tags1.Add(tag);
            Types.TryGetValue("PID", out type);
            type.GetTags(tags2, "HeapItem");
            Assert.AreEqual<string>(tags2[0].SourceName, tags1[0].SourceName);
            Assert.AreEqual<string>(tags2[0].TargetName, tags1[0].TargetName);
            Assert.AreEqual<string>(tags2[0].CommUrl, tags1[0].CommUrl);
            Assert.AreEqual<string>(tags2[0].BrowseName, tags1[0].BrowseName);
            Assert.AreEqual<int>(tags2[0].Size, tags1[0].Size);
            Assert.AreEqual<string>(tags2[0].StructureName, tags1[0].StructureName);
            Assert.AreEqual<TagType>(tags2[0].Type, tags1[0].Type);
        }

        /// <summary>
        ///A test for GetTags
        ///</summary>
        [TestMethod()]
        public void GetThirdHeapItemTagsTest()
        {
            // Covers a variable name that begins with a digit.
            List<Tag> tags1 = new List<Tag>();
            List<Tag> tags2 = new List<Tag>();
            DataType type;
            Tag tag = new Tag();
            // The expected browse and target names carry a "D_" prefix, while SourceName and both
            // parts of CommUrl keep the raw "2HeapItem". Only the displayed names are expected to
            // change.
            tag.BrowseName = "D_2HeapItem";
            tag.SourceName = "2HeapItem";
            tag.TargetName = "D_2HeapItem";
            tag.CommUrl = "SOURCE://DEV1/2HeapItem.%%mcurl%%/1/0/ReadWrite/Auto/2HeapItem.%%m%%";
            tag.StructureName = "TASK";
            tag.Type = TagType.Structure;
            tag.Size = 0;
            tags1.Add(tag);
            Types.TryGetValue("TASK", out type);
            type.GetTags(tags2, "2HeapItem");
            Assert.AreEqual<string>(tags2[0].SourceName, tags1[0].SourceName);
            Assert.AreEqual<string>(tags2[0].TargetName, tags1[0].TargetName);
            Assert.AreEqual<string>(tags2[0].CommUrl, tags1[0].CommUrl);
            Assert.AreEqual<string>(tags2[0].BrowseName, tags1[0].BrowseName);
            Assert.AreEqual<int>(tags2[0].Size, tags1[0].Size);
            Assert.AreEqual<string>(tags2[0].StructureName, tags1[0].StructureName);
            Assert.AreEqual<TagType>(tags2[0].Type, tags1[0].Type);
        }

        /// <summary>
        ///A test for GetTags
        ///</summary>
        [TestMethod()]
        public void Memoryblock()
        {
            // Covers a one-dimensional array of a structure type.
            List<Tag> tags1 = new List<Tag>();
            List<Tag> tags2 = new List<Tag>();
            DataType type;
            Tag tag = new Tag();
            tag.BrowseName = "MemoryBlock";
            tag.SourceName = "MemoryBlock";
            tag.TargetName = "MemoryBlock";
            // For an array of structures the expected URL puts the index token "[%%i%%]" between
            // the name and the member tokens, on both the source and the target side.
            tag.CommUrl = "SOURCE://DEV1/MemoryBlock[%%i%%].%%mcurl%%/1/0/ReadWrite/Auto/MemoryBlock[%%i%%].%%m%%";
            tag.StructureName = "TASK";
            tag.Type = TagType.Structure;
            // With one dimension of 1024 the expected Size is 1024, so the array still yields a
            // tag at index 0 instead of one tag per element.
            tag.Size = 1024;
            tags1.Add(tag);

            // The dimensions array passed to the three-argument GetTags; its single entry is the
            // element count.
            int[] dims = new int[1];
            dims[0] = 1024;

            Types.TryGetValue("TASK", out type);
            type.GetTags(tags2, "MemoryBlock", dims);
            Assert.AreEqual<string>(tags2[0].SourceName, tags1[0].SourceName);
            Assert.AreEqual<string>(tags2[0].TargetName, tags1[0].TargetName);
            Assert.AreEqual<string>(tags2[0].CommUrl, tags1[0].CommUrl);
            Assert.AreEqual<string>(tags2[0].BrowseName, tags1[0].BrowseName);
            Assert.AreEqual<int>(tags2[0].Size, tags1[0].Size);
            Assert.AreEqual<string>(tags2[0].StructureName, tags1[0].StructureName);
            Assert.AreEqual<TagType>(tags2[0].Type, tags1[0].Type);
        }

        /// <summary>
        ///A test for GetTags on a two-dimensional array of a scalar type, appended to a list that already holds a tag
        ///</summary>
        [TestMethod()]
        public void ScalarArrayTagsTest()
        {
            // One list is used for both calls, so this test also checks that GetTags appends to
            // the caller's list instead of replacing its contents.
            List<Tag> tags = new List<Tag>();
            DataType type;
            Types.TryGetValue("Integer", out type);
            // The first call adds the scalar Rotation tag at index 0.
            type.GetTags(tags, "Rotation");

            // Two dimensions, 4 by 8.
            int[] dims = new int[2];
            dims[0] = 4;
            dims[1] = 8;
            // The array tag is expected at index 1, after Rotation.
            type.GetTags(tags, "Counts", dims);
            // Count 2 shows that each call added one tag and the first tag was kept.
            Assert.AreEqual<int>(2, tags.Count);
            Assert.AreEqual<string>("Rotation", tags[0].SourceName);
            // Only one "[%%i%%]" token is expected even though there are two dimensions. There are
            // no member tokens because Integer is not a structure.
            Assert.AreEqual<string>("SOURCE://DEV1/Counts[%%i%%]/1/0/ReadWrite/Auto/Counts[%%i%%]", tags[1].CommUrl);
            // Size is expected to be the product of the dimensions: 4 × 8 = 32.
            Assert.AreEqual<int>(32, tags[1].Size);
            // The element type is scalar, so no structure name is expected.
            Assert.AreEqual<string>(null, tags[1].StructureName);
        }
    }
}
