/*
 * Checks the reference-designator helpers by example: expanding ranges such as R1-R3 into single
 * names, consolidating names back into ranges, counting names, splitting and editing delimited
 * lists, and consolidating row numbers. Each case pairs an input with the exact string or value
 * expected.
 */
using System.Collections.Generic;
using Zaldazo.Utilities.DisplayFormatHelpers;
using Xunit;

namespace CalroTixxTend.Tests
{
    public class ReferenceTests
    {
        /// <summary>
        /// A range whose ends share a prefix expands to every member, and C1-3 reuses the prefix on
        /// a bare end number. A letter suffix steps from A to C. A name with two dashes stays as it
        /// is, and R5-C7, whose ends have different prefixes, only splits into its two ends.
        /// </summary>
        [Theory]
        [InlineData("R1-R3,R5", "R1, R2, R3, R5")]
        [InlineData("C1-3 C7", "C1, C2, C3, C7")]
        [InlineData("U1A-U1C", "U1A, U1B, U1C")]
        [InlineData("D(1)-D(3)", "D(1), D(2), D(3)")]
        [InlineData("R1-R2-R3", "R1-R2-R3")]
        [InlineData("R5-C7", "R5, C7")]
        public void ExpandsRangesAndKeepsMalformedOnes(string source, string expected)
        {
            Assert.Equal(expected, ReferenceHelper.ExpandReferences(source));
        }

        /// <summary>
        /// Semicolons, spaces and commas all separate names. The output groups names by prefix in
        /// alphabetical order (C before R) with numbers sorted, so even a two-member run such as
        /// C1, C2 becomes C1-C2, while U1E stands alone because U1D is absent.
        /// </summary>
        [Theory]
        [InlineData("R1-R3,R5", "R1-R3, R5")]
        [InlineData("R3, R1; R2 C2 C1", "C1-C2, R1-R3")]
        [InlineData("U1A,U1B,U1C,U1E", "U1A-U1C, U1E")]
        [InlineData("4,5,6,9", "4-6, 9")]
        public void ConsolidatesExpandedReferences(string source, string expected)
        {
            Assert.Equal(expected, ReferenceHelper.ConsolidateReferences(source));
        }

        /// <summary>
        /// GetCount returns a double, hence the double parameter; R1-R3,R5 C1 counts 3 + 1 + 1 = 5,
        /// and a blank string counts 0.
        /// </summary>
        [Theory]
        [InlineData("R1-R5", 5)]
        [InlineData("R1-R3,R5 C1", 5)]
        [InlineData(" ", 0)]
        public void CountsEveryReferenceInARange(string source, double expected)
        {
            Assert.Equal(expected, ReferenceHelper.GetCount(source));
        }

        [Fact]
        public void SplitsNamesAndManagesLists()
        {
            Assert.Equal("R1, R2, R3, R4", ReferenceHelper.NormalizeDelimiters("R1;R2 R3:R4"));
            Assert.Equal(new List<string> { "R1", "R2", "R3" }, ReferenceHelper.GetReferences("R1;R2,R3"));
            Assert.Equal("C", ReferenceHelper.GetReferencePrefix("C12"));
            Assert.Equal("R10", ReferenceHelper.GetReferencePrefix("R10A"));
            Assert.Equal(12, ReferenceHelper.GetReferenceNumber("C12"));
            // The third argument selects removal when true and appending when false; appending to
            // an empty list yields just the new name.
            Assert.Equal("R1, R2, R3", ReferenceHelper.ManageReferences("R1, R2", "R3", false));
            Assert.Equal("R2", ReferenceHelper.ManageReferences("R1, R2", "R1", true));
            Assert.Equal("R2", ReferenceHelper.ManageReferences("", "R2", false));
        }

        /// <summary>
        /// With shift true each row gets one added before sorting: {4,0,1,2,6,7} becomes
        /// 1,2,3,5,7,8, giving "1-3,5,7-8" with no spaces after commas. An empty list gives "None".
        /// </summary>
        [Theory]
        [InlineData(new[] { 4, 0, 1, 2, 6, 7 }, true, "1-3,5,7-8")]
        [InlineData(new[] { 3, 5 }, false, "3,5")]
        [InlineData(new int[0], true, "None")]
        public void ConsolidatesRowNumbers(int[] rows, bool shift, string expected)
        {
            Assert.Equal(expected, ConsolidationHelper.ConsolidateNumbers(new List<int>(rows), shift));
        }
    }
}
