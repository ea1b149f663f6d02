/*
 * Declares no members, so any class can implement it.
 */
namespace Vigilance.Core.Encryption
{
    public interface IEncryption
    {
    }
}
