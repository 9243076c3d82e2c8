/*
 * Pairs a display name with an enumDateFilterType value, so ToString shows the display name while
 * callers read the enum through Value. GetDateFilterTypeFromName maps the four known display names
 * to their values.
 */
namespace ECBatch
{
    //This entire class is needed to be across many command line apps.
    //Therefore cannot use enum
    public class DateFilterType
    {
        enumDateFilterType _value;
        string _sDisplayName = "";

        public DateFilterType(string DisplayName, enumDateFilterType Value)
        {
            _sDisplayName = DisplayName;
            _value = Value;
        }

        public enumDateFilterType Value
        {
            get
            {
                return _value;
            }
        }

        public override string ToString()
        {
            return _sDisplayName;
        }

        public static DateFilterType GetDateFilterTypeFromName(string sDisplayName)
        {
            // Ignore is the fallback, so an unmatched name still yields an object carrying Ignore.
            enumDateFilterType DateFilter = enumDateFilterType.Ignore;

            // Matching is exact and case-sensitive; any other text, including a differently cased
            // name, falls to the default branch.
            switch (sDisplayName)
            {
                case "Ignore":
                    DateFilter = enumDateFilterType.Ignore;
                    break;
                case "Since last Conversion Run":
                    DateFilter = enumDateFilterType.SinceLastConversion;
                    break;
                case "Creation Date":
                    DateFilter = enumDateFilterType.CreationDate;
                    break;
                case "Modification Date":
                    DateFilter = enumDateFilterType.ModificationDate;
                    break;
                default:
                    break;
            }

            // The given name is kept as the display name even when it was not recognised, so
            // ToString returns the caller's text rather than "Ignore".
            return new DateFilterType(sDisplayName, DateFilter);
        }
    }

    public enum enumDateFilterType
    {
        Ignore,
        SinceLastConversion,
        CreationDate,
        ModificationDate
    }
}
