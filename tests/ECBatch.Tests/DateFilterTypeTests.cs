/*
 * Checks that GetDateFilterTypeFromName turns each display name into its enum value.
 */
using Xunit;

namespace ECBatch.Tests
{
    public class DateFilterTypeTests
    {
        [Theory]
        [InlineData("Ignore", enumDateFilterType.Ignore)]
        [InlineData("Since last Conversion Run", enumDateFilterType.SinceLastConversion)]
        [InlineData("Creation Date", enumDateFilterType.CreationDate)]
        [InlineData("Modification Date", enumDateFilterType.ModificationDate)]
        [InlineData("Tomorrow", enumDateFilterType.Ignore)]
        public void GetDateFilterTypeFromName_MapsDisplayNameToValue(string sDisplayName, enumDateFilterType expected)
        {
            DateFilterType dateFilterType = DateFilterType.GetDateFilterTypeFromName(sDisplayName);

            Assert.Equal(expected, dateFilterType.Value);
            // An unknown name such as Tomorrow gives Ignore, yet ToString still returns the name
            // that was passed in.
            Assert.Equal(sDisplayName, dateFilterType.ToString());
        }
    }
}
