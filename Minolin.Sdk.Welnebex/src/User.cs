/*
 * UserBase holds the identity fields that users share, and User adds an enabled flag, a verify
 * mode and the face, fingerprint, password and card credentials.
 */
using System;

namespace Minolin.Sdk.Welnebex
{
    public class UserBase
    {
        public UserBase(Int64 userID, string name, string aliasID, bool admin, IdentificationType identificationType)
        {
            UserID = userID;
            AliasID = aliasID;
            Admin = admin;
            this.IdentificationType = identificationType;
            Name = name;
        }



        public string Name { get; set; }

        public Int64 UserID { get; set; }
        public string AliasID { get; set; }
        public bool Admin { get; set; }
        public IdentificationType IdentificationType { get; set; }


    }


    public class User : UserBase
    {
        /// <summary>
        /// Creates a bare user whose name and alias are null, who is not admin and not enabled,
        /// whose VerifyMode is at its zero value, and who has no credentials.
        /// </summary>
        public User(Int64 userID, IdentificationType identificationType) : base(userID, null, null, false, identificationType)
        {
        }

        public User(byte[] face, byte[] finger, int? password, long? card, Int64 userID, string name, string aliasID, bool admin, bool enable, VerifyMode verifyMode, IdentificationType identificationType) : base(userID, name, aliasID, admin, identificationType)
        {
            Enable = enable;
            VerifyMode = verifyMode;
            Face = face;
            Finger = finger;
            Password = password;
            Card = card;
        }

        public bool Enable { get; set; }
        public VerifyMode VerifyMode { get; set; }
        /// <summary>
        /// Face and Finger are raw byte arrays kept as given, and null means none was supplied.
        /// </summary>
        public byte[] Face { get; set; }
        public byte[] Finger { get; set; }
        /// <summary>
        /// Password and Card are nullable, so a missing credential stays distinct from a value of
        /// zero.
        /// </summary>
        public int? Password { get; set; }
        public long? Card { get; set; }

    }
}
