/*
 * Gives each implementing record a settable integer Id.
 */
namespace Ixritra.Shared.NetStandard.Interfaces
{
    public interface IEntity
    {
        int Id { get; set; }
    }
}
