/*
 * Attribute that holds one short code string, set in the constructor and read-only afterward.
 */
namespace Ixritra.Shared.NetStandard.Attributes
{
    public class AbbreviationAttribute : System.Attribute
    {
        public AbbreviationAttribute(string abbreviation)
        {
            Abbreviation = abbreviation;
        }

        public string Abbreviation { get; }
    }
}
