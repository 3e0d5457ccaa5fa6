/*
 * Declares the player's profile: a settable id, name, email, credit count and photo URL, and an
 * address list with only a getter.
 */
using System.Collections.Generic;

namespace Fentaza.Framework
{
    public interface ITTPlayerProfile
    {
        string ObjectID { get; set; }
        string Name { get; set; }
        string Email { get; set; }
        int Credits { get; set; }
        string PhotoURL { get; set; }
        List<TTAddressModel> Addresses { get; }
    }
}
