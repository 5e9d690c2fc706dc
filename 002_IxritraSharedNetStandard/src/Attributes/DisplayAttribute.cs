/*
 * Display attribute that passes each caption name to the shared resources base together with the
 * CaptionResources type, so callers give only the name.
 */
using Ixritra.Shared.NetStandard.Properties;
using ResourcesDisplayAttribute = Ixritra.Shared.Resources.DisplayAttribute;

namespace Ixritra.Shared.NetStandard.Attributes
{
    public class DisplayAttribute : ResourcesDisplayAttribute
    {
        public DisplayAttribute(string name)
            : base(typeof(CaptionResources), name)
        {
        }
    }
}
