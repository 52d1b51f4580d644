/*
 * Builds a scalar type and a one-member structure type, registers both in a shared dictionary,
 * asks each to append tags for a scalar, a structure and a 16-element structure array, then prints
 * every tag's fields.
 */
using System;
using System.Collections.Generic;

using TagSourceLibrary.Data;
using TagSourceLibrary.PLC;
using DoMoreTagProvider;

namespace Example
{
    /// <summary>
    /// Expands a scalar, a structure and an array of that structure into the tags the Do-more provider hands on.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            Dictionary<string, DataType> types = new Dictionary<string, DataType>();

            // Each type gets the shared dictionary, the Do-more prefixes and device DEV1; its name
            // and kind are set afterwards, before GetTags reads them.
            DataType integer = new DataType(types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            integer.Name = "SIGNED_INT_32";
            integer.Type = TagType.Integer;
            types.Add(integer.Name, integer);

            DataType timer = new DataType(types, Constants.addressPrefix, Constants.sanitizationPrefix, "DEV1", null);
            timer.Name = "TIMER";
            timer.Type = TagType.Structure;
            timer.Members = new List<DataTypeMember>();
            DataTypeMember member = new DataTypeMember();
            member.Name = "Acc";
            member.Type = integer;
            timer.Members.Add(member);
            types.Add(timer.Name, timer);

            List<Tag> tags = new List<Tag>();
            integer.GetTags(tags, "Rotation");
            timer.GetTags(tags, "T0");
            // The digit-leading name keeps source name 2Timers but gets browse name D_2Timers,
            // size 16 and URL address 2Timers[%%i%%].%%mcurl%%.
            timer.GetTags(tags, "2Timers", new int[] { 16 });

            foreach (Tag tag in tags)
            {
                // Scalar tags have a null structure name, printed as a dash.
                Console.WriteLine("{0} ({1}) source {2}, target {3}, type {4}, structure {5}, size {6}",
                    tag.BrowseName, tag.CommUrl, tag.SourceName, tag.TargetName, tag.Type, tag.StructureName ?? "-", tag.Size);
            }
        }
    }
}
