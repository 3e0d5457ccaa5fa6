/*
 * Plain holder for the player's profile, filled from the profile API response and read by views.
 * Addresses starts as an empty list, so reading it never returns null unless a caller assigns
 * null.
 */
using System.Collections.Generic;

using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class TTPlayerProfile : ITTPlayerProfile
    {
        #region ShortVersion

        private List<TTAddressModel> _addresses = new List<TTAddressModel> ();
        #endregion

        public TTPlayerProfile ()
        {
        }

        #region ITTPlayerProfile implementation

        public string ObjectID {
            get;
            set;
        }
        public string Name {
            get;
            set;
        }
        public string Email {
            get;
            set;
        }
        public int Credits {
            get;
            set;
        }
        public string PhotoURL {
            get;
            set;
        }
        public List<TTAddressModel> Addresses {
            get { return _addresses; }
            set { _addresses = value; }
        }

        #endregion

        /// <summary>
        /// Debug text lists ObjectID, Name, Email and Credits only; PhotoURL and Addresses are left
        /// out.
        /// </summary>
        public override string ToString ()
        {
            return string.Format ("[TTPlayerProfile: ObjectID={0}, Name={1}, Email={2}, Credits={3}]", ObjectID, Name, Email, Credits);
        }
        
    }
}
