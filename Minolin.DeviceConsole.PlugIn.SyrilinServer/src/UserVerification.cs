/*
 * Tracks one user's progress through a multi-factor check at a device. Each plug-in identification
 * mode maps through a static table to two alternative factor sets, and the user passes when either
 * set is met. An instance copies its mode's pair, then the Card, Password and Finger setters
 * record which factors were presented in TrueFlags, and may trim factors from the copied pair when
 * one is reported false. Identified, the Register/Enroll hints and OrIdentify are all computed
 * from TrueFlags against the two sets. Each setter call restarts the 25-second window read by
 * IsExpir.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using P = Minolin.DeviceConsole.Service.PlugIn;
namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
    public class UserVerification
    {
        #region CONST


        /// <summary>
        /// Measured in DateTime ticks of 100 ns, so 250,000,000 ticks is 25 seconds; IsExpir
        /// compares elapsed ticks against it.
        /// </summary>
        const long ExpirTime = 250000000;
        #endregion

        #region Fields
        long prvEmployeeCode;

        /// <summary>
        /// Shared by all instances and filled once by the static constructor; each key gives the
        /// two alternative factor sets for that mode.
        /// </summary>
        static Dictionary<P.IdentificationMode, Mode> Modes;
        /// <summary>
        /// A copy of this instance's table entry; because Mode is a struct, the setters can remove
        /// factors from it without changing the shared table.
        /// </summary>
        Mode prvMode;
        /// <summary>
        /// Tick count of construction or of the last factor setter call; IsExpir measures from it.
        /// </summary>
        long prvExpiration;
        /// <summary>
        /// Factors the user has presented so far; it starts as None, and only the Card, Password
        /// and Finger setters add or remove bits, never the And bit.
        /// </summary>
        IdentificationModeFlag TrueFlags;



        #region enums,structs

        /// <summary>
        /// A set without And is met when any one of its factor bits has been presented; with And,
        /// the presented factors must equal the set's factor bits exactly, so an extra factor fails
        /// it too.
        /// </summary>
        [Flags]
        enum IdentificationModeFlag : byte
        {
            None = 0,
            Card = 0x01,
            Password = 0x02,
            Fingerprint = 0x04,
            And = 0x10,//when its set user have use both flags not touch them
            //the other state is when user use each flag in different time of process
        }
        /// <summary>
        /// Two alternatives tested separately by Identified; a None half is never satisfied, so
        /// single-set modes leave IMFTwo as None.
        /// </summary>
        struct Mode
        {
            public IdentificationModeFlag IMFOne;
            public IdentificationModeFlag IMFTwo;
        }

        #endregion
        #endregion
        #region Ctor
        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each IdentificationMode may be listed once;
        /// a mode absent from this table makes the instance constructor's lookup throw
        /// KeyNotFoundException. Several modes share identical pairs.
        /// </summary>
        static UserVerification()
        {
            Modes = new Dictionary<P.IdentificationMode, Mode>();
            Modes.Add(P.IdentificationMode.All, new Mode()
            { IMFOne = IdentificationModeFlag.None, IMFTwo = IdentificationModeFlag.None });//all false
            Modes.Add(P.IdentificationMode.Card, new Mode()
            { IMFOne = IdentificationModeFlag.Card, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Password, new Mode()
            { IMFOne = IdentificationModeFlag.Password, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Fingerprint, new Mode()
            { IMFOne = IdentificationModeFlag.Fingerprint, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Nothing, new Mode()
            { IMFOne = IdentificationModeFlag.None, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_Or_Password, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Password, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_Or_Fingerprint, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_Only, new Mode()
            { IMFOne = IdentificationModeFlag.Card, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_And_Password, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_And_Fingerprint, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_And, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Fingerprint_Or_Password, new Mode()
            { IMFOne = IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Password_Only, new Mode()
            { IMFOne = IdentificationModeFlag.Password, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Fingerprint_And_Password, new Mode()
            { IMFOne = IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Password_And, new Mode()
            { IMFOne = IdentificationModeFlag.Password | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Fingerprint_Only, new Mode()
            { IMFOne = IdentificationModeFlag.Fingerprint, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Fingerprint_And, new Mode()
            { IMFOne = IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_Or_Password_Or_Fingerprint, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint, IMFTwo = IdentificationModeFlag.None });
            // A two-alternative entry: card plus password together (0x13) or a fingerprint alone
            // (0x04).
            Modes.Add(P.IdentificationMode.Card_And_Password_Or_Fingerprint, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.Fingerprint });
            Modes.Add(P.IdentificationMode.Card_Or_Password_And_Fingerprint, new Mode()
            { IMFOne = IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.Card });
            // Password or fingerprint in the first half and card in the second, so any single one
            // of the three satisfies Identified.
            Modes.Add(P.IdentificationMode.Card_Or_Password_Or_Fingerprint_Reset, new Mode()
            { IMFOne = IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint, IMFTwo = IdentificationModeFlag.Card });
            Modes.Add(P.IdentificationMode.Card_Or_Password_Or_Fingerprint_Reset_Cancel, new Mode()
            { IMFOne = IdentificationModeFlag.Password, IMFTwo = IdentificationModeFlag.Card });
            Modes.Add(P.IdentificationMode.Card_And_Password_And_Fingerprint, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_Or_Password_And_Fingerprint_And, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_And_Or_Fingerprint, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.Fingerprint });
            Modes.Add(P.IdentificationMode.Card_And_Password_And_Fingerprint_And, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Password_Or_Fingerprint, new Mode()
            { IMFOne = IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Password_And_Fingerprint, new Mode()
            { IMFOne = IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Fingerprint_And_Password_And, new Mode()
            { IMFOne = IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Password_Or_Fingerprint_Reset, new Mode()
            { IMFOne = IdentificationModeFlag.Password, IMFTwo = IdentificationModeFlag.Fingerprint });
            Modes.Add(P.IdentificationMode.Fingerprint_Or_Card, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Fingerprint_And_Card, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_And_Fingerprint_And, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Password_Or_Fingerprint_Or_Card, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_And_Password_And_And_Fingerprint_And, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.None });
            Modes.Add(P.IdentificationMode.Card_And_Fingerprint_And_Password, new Mode()
            { IMFOne = IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.Card });
            // Both halves carry And, so the user passes with exactly card plus fingerprint or
            // exactly card plus password.
            Modes.Add(P.IdentificationMode.Card_And_Fingerprint_And_Password_And___, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And });
            Modes.Add(P.IdentificationMode.Card_And_Password_And___, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And });
            Modes.Add(P.IdentificationMode.Fingerprint_And___, new Mode()
            { IMFOne = IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And });
            Modes.Add(P.IdentificationMode.Card_And_Password___And, new Mode()
            { IMFOne = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IMFTwo = IdentificationModeFlag.Fingerprint });
        }
        /// <summary>
        /// The mode must be a key of Modes or the indexer throws; the constructor does not catch
        /// it.
        /// </summary>
        public UserVerification(long eCode, P.IdentificationMode identification, bool isAdmin = false)
        {
            prvEmployeeCode = eCode;
            prvMode = Modes[identification];
            // Each of the three checks clears that factor's bit in TrueFlags when either
            // alternative of the mode uses it; 0xff minus a flag is the byte mask with only that
            // bit off.
            if ((prvMode.IMFOne & IdentificationModeFlag.Fingerprint) == IdentificationModeFlag.Fingerprint ||
                (prvMode.IMFTwo & IdentificationModeFlag.Fingerprint) == IdentificationModeFlag.Fingerprint)
            {
                TrueFlags &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Fingerprint);
            }
            if ((prvMode.IMFOne & IdentificationModeFlag.Card) == IdentificationModeFlag.Card ||
                (prvMode.IMFTwo & IdentificationModeFlag.Card) == IdentificationModeFlag.Card)
            {
                TrueFlags &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Card);
            }
            if ((prvMode.IMFOne & IdentificationModeFlag.Password) == IdentificationModeFlag.Password ||
                (prvMode.IMFTwo & IdentificationModeFlag.Password) == IdentificationModeFlag.Password)
            {
                TrueFlags &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Password);
            }
            IsAdmin = isAdmin;
            // Starts the expiry window at construction.
            prvExpiration = DateTime.Now.Ticks;
        }
        #endregion
        #region Properties

        public bool IsAdmin
        {
            get;set;
        }
        /// <summary>
        /// True when fingerprint has not been presented and some alternative both contains every
        /// factor presented so far and includes fingerprint. Example,
        /// Card_And_Password_Or_Fingerprint: with nothing presented, IMFTwo (0x04) qualifies and
        /// this is true; after a card (TrueFlags 0x01), neither half qualifies, since 0x01 is not
        /// within 0x04 and IMFOne has no fingerprint bit.
        /// </summary>
        public bool EnrollFinger
        {
            get
            {
                if ((TrueFlags & IdentificationModeFlag.Fingerprint) == 0)
                {
                    // (TrueFlags & set) == TrueFlags tests that the presented factors are a subset
                    // of the set; with nothing presented it always holds.
                    if (((TrueFlags & prvMode.IMFOne) == TrueFlags) && ((prvMode.IMFOne & IdentificationModeFlag.Fingerprint) == IdentificationModeFlag.Fingerprint))
                    {
                        return true;
                    }
                    if (((TrueFlags & prvMode.IMFTwo) == TrueFlags) && ((prvMode.IMFTwo & IdentificationModeFlag.Fingerprint) == IdentificationModeFlag.Fingerprint))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Same test as EnrollFinger, applied to the card bit.
        /// </summary>
        public bool RegisterCard
        {
            get
            {
                if ((TrueFlags & IdentificationModeFlag.Card) == 0)
                {
                    if (((TrueFlags & prvMode.IMFOne) == TrueFlags) && ((prvMode.IMFOne & IdentificationModeFlag.Card) == IdentificationModeFlag.Card))
                    {
                        return true;
                    }
                    if (((TrueFlags & prvMode.IMFTwo) == TrueFlags) && ((prvMode.IMFTwo & IdentificationModeFlag.Card) == IdentificationModeFlag.Card))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Same test as EnrollFinger, applied to the password bit.
        /// </summary>
        public bool RegisterPassword
        {
            get
            {
                if ((TrueFlags & IdentificationModeFlag.Password) == 0)
                {
                    if (((TrueFlags & prvMode.IMFOne) == TrueFlags) && ((prvMode.IMFOne & IdentificationModeFlag.Password) == IdentificationModeFlag.Password))
                    {
                        return true;
                    }
                    if (((TrueFlags & prvMode.IMFTwo) == TrueFlags) && ((prvMode.IMFTwo & IdentificationModeFlag.Password) == IdentificationModeFlag.Password))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public long EmployeeCode
        {
            get { return prvEmployeeCode; }
        }
        
        /// <summary>
        /// The getter reports whether the fingerprint bit is presented. Setting false clears the
        /// bit and drops fingerprint from any alternative that still contains every presented
        /// factor, so the rest of that alternative can pass alone. Example, Card_And_Fingerprint
        /// (IMFOne 0x15) with a card presented (0x01): setting false turns IMFOne into 0x11, and
        /// Identified becomes true since 0x11 equals 16 | 0x01.
        /// </summary>
        public bool Finger
        {
            get
            {
                return (TrueFlags & IdentificationModeFlag.Fingerprint) == IdentificationModeFlag.Fingerprint;
            }
            set
            {
                if (value)
                {
                    TrueFlags |= IdentificationModeFlag.Fingerprint;
                }
                else
                {
                    TrueFlags &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Fingerprint);
                    // This runs after the bit is cleared, so the subset test checks each
                    // alternative against the factors still presented.
                    if ((TrueFlags & prvMode.IMFOne) == TrueFlags && (prvMode.IMFOne & IdentificationModeFlag.Fingerprint) == IdentificationModeFlag.Fingerprint)
                    {
                        prvMode.IMFOne &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Fingerprint);
                    }
                    if ((TrueFlags & prvMode.IMFTwo) == TrueFlags && (prvMode.IMFTwo & IdentificationModeFlag.Fingerprint) == IdentificationModeFlag.Fingerprint)
                    {
                        prvMode.IMFTwo &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Fingerprint);
                    }
                }

                // Any set, true or false, restarts the expiry window.
                prvExpiration = DateTime.Now.Ticks;
                
            }
        }
        /// <summary>
        /// Mirrors Finger for the password bit, including trimming matching alternatives on false
        /// and resetting the expiry window.
        /// </summary>
        public bool Password
        {
            get
            {
                return (TrueFlags & IdentificationModeFlag.Password) == IdentificationModeFlag.Password;
            }
            set
            {
                if (value)
                {
                    TrueFlags |= IdentificationModeFlag.Password;
                }
                else
                {
                    TrueFlags &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Password);
                    if ((TrueFlags & prvMode.IMFOne) == TrueFlags && (prvMode.IMFOne & IdentificationModeFlag.Password) == IdentificationModeFlag.Password)
                    {
                        prvMode.IMFOne &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Password);
                    }
                    if ((TrueFlags & prvMode.IMFTwo) == TrueFlags && (prvMode.IMFTwo & IdentificationModeFlag.Password) == IdentificationModeFlag.Password)
                    {
                        prvMode.IMFTwo &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Password);
                    }
                }

                prvExpiration = DateTime.Now.Ticks;
            }
        }
        /// <summary>
        /// Mirrors Finger for the card bit, with the same trimming on false and the same expiry
        /// reset.
        /// </summary>
        public bool Card
        {
            get
            {
                return (TrueFlags & IdentificationModeFlag.Card) == IdentificationModeFlag.Card;
            }
            set
            {
                if (value)
                {
                    TrueFlags |= IdentificationModeFlag.Card;
                }
                else
                {
                    TrueFlags &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Card);

                    if ((TrueFlags & prvMode.IMFOne) == TrueFlags && (prvMode.IMFOne & IdentificationModeFlag.Card) == IdentificationModeFlag.Card)
                    {
                        prvMode.IMFOne &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Card);
                    }
                    if ((TrueFlags & prvMode.IMFTwo) == TrueFlags && (prvMode.IMFTwo & IdentificationModeFlag.Card) == IdentificationModeFlag.Card)
                    {
                        prvMode.IMFTwo &= (IdentificationModeFlag)(0xff - IdentificationModeFlag.Card);
                    }
                }
                prvExpiration = DateTime.Now.Ticks;
            }
        }
        /// <summary>
        /// Passes when either alternative is met under CheckIdentified's rules; for modes whose
        /// halves are both None, such as All and Nothing, it stays false.
        /// </summary>
        public bool Identified
        {
            get
            {
                return CheckIdentified(prvMode.IMFOne) || CheckIdentified(prvMode.IMFTwo);
            }

        }

        /// <summary>
        /// t1 holds when both alternatives agree on the And bit and on every presented factor. t2
        /// holds when they differ somewhere outside the presented factors; that mask always keeps
        /// the And bit, since TrueFlags never holds it. The result is true when both hold or
        /// neither does. Example, Card mode (0x01, None) with nothing presented: t1 compares 0 with
        /// 0 and is true, t2 compares 0x01 with 0 and is true, so it returns true.
        /// </summary>
        public bool OrIdentify
        {
            get
            {
                bool t1 = (((byte)prvMode.IMFOne & (16 | (byte)TrueFlags)) == ((byte)prvMode.IMFTwo & (16 | (byte)TrueFlags)));
                bool t2 = !(((byte)prvMode.IMFOne & ~((byte)TrueFlags)) == ((byte)prvMode.IMFTwo & ~((byte)TrueFlags)));
                return (t1 == t2);
            }
        }
        /// <summary>
        /// True once more than ExpirTime (25 s) has passed since construction or the last factor
        /// setter; reading it does not reset the window.
        /// </summary>
        public bool IsExpir
        {
            get { return DateTime.Now.Ticks - prvExpiration > ExpirTime; }
        }

        #endregion

        #region functions
        /// <summary>
        /// With And, the byte value must equal 16 | TrueFlags, so the presented factors must match
        /// the set's factors exactly. For 0x13, card and password (0x03) pass, while card alone
        /// (0x11) or all three (0x17) fail. Without And, any shared bit passes, and a None set
        /// never does.
        /// </summary>
        bool CheckIdentified(IdentificationModeFlag flag)
        {
            bool rps = false;
            if ((flag & IdentificationModeFlag.And) == IdentificationModeFlag.And)
            {
                rps = (byte)flag == (16 | (byte)TrueFlags);
            }
            else
            {
                rps = (flag & TrueFlags) != 0;
            }
            return rps;
        }

        #endregion

    }
}
