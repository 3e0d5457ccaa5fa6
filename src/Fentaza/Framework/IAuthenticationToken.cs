/*
 * Declares the membership token that request commands read and login writes.
 */
namespace Fentaza.Framework
{
    public interface IAuthenticationToken
    {
        string membershipToken { get; set; }
    }
}
