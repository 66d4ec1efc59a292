/*
 * Keeps an in-memory search set of enrolled fingerprint templates, each under an integer ID, finds
 * a match for a probe template, and compares two templates directly. Every call that takes raw
 * bytes first sets the subclass's template format and converts the bytes under a static lock
 * shared by all engine instances. Calls that read or change the stored set then take a
 * per-instance lock. Subclasses supply only the format and the category ID.
 */
using System;
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.PlugInManagement;
using System.Linq;
using Minolin.Utility.Fingerprint.Union;

namespace Minolin.DeviceConsole.PlugIn.VirdiFingerprintSearchEngine
{
    public abstract class VirdiFingerprintSearchEngine : Solmevel.PlugInManagement.PlugIn, ISearchEngine
    {
        /// <summary>
        /// Owns the native API wrapper and its fast search set; cleared and disposed once in
        /// Dispose.
        /// </summary>
        private UCBioApi prvUCbioApi;
        private bool prvIsDisposed;
        /// <summary>
        /// Static, so format setting and conversion are serialized across every instance of every
        /// subclass, not only within one engine.
        /// </summary>
        public static object LockObject = new object();

        public abstract int SupportedCategoryID { get; }

        protected abstract TemplateFormat TemplateFormat { get; }

        public VirdiFingerprintSearchEngine()
        {
            prvUCbioApi = new UCBioApi();
            prvIsDisposed = false;

            // Empties the search set at construction so a new engine holds no entries.
            prvUCbioApi.FastSearchEngine.ClearItems();
        }

        public void AddIdentificationInfo(byte[] identificationInfo, int uniqueID)
        {
            if (identificationInfo != null)
            {
                FingerprintData fingerprintData;

                lock (LockObject)
                {
                    // Setting the format right before converting, inside the same lock, keeps this
                    // engine's format in effect for the conversion.
                    prvUCbioApi.SetTemplateFormat(TemplateFormat);
                    fingerprintData = prvUCbioApi.ConvertToFingerprintData(identificationInfo, null);
                }

                // The int ID is stored as ulong: for example, -1 becomes 18446744073709551615, and
                // Find's cast back to int yields -1 again.
                fingerprintData.UniqueID = (ulong)uniqueID;

                // Per-instance lock guards the stored set for Add, Remove, Find and Clear;
                // conversion stays outside it, so this lock is held only for the set change.
                lock (this)
                {
                    prvUCbioApi.FastSearchEngine.AddItem(fingerprintData);
                }
            }
            else
            {
                throw new ArgumentNullException(nameof(identificationInfo));
            }
        }

        public void RemoveIdentificationInfo(int uniqueID)
        {
            lock (this)
            {
                prvUCbioApi.FastSearchEngine.RemoveItem((ulong)uniqueID);
            }
        }

        public int? Find(byte[] identificationInfo)
        {
            int? result = null;

            if (identificationInfo != null)
            {
                FingerprintData fingerprintData;

                lock (LockObject)
                {
                    prvUCbioApi.SetTemplateFormat(TemplateFormat);
                    fingerprintData = prvUCbioApi.ConvertToFingerprintData(identificationInfo, null);
                }

                lock (this)
                {
                    // Takes the first stored ID that matches at BelowNormal security level; null
                    // means no match and becomes a null result.
                    var uniqueID = prvUCbioApi.FastSearchEngine.First(fingerprintData, SecurityLevel.BelowNormal);
                    result = uniqueID == null ? (int?)null : (int)uniqueID;
                }
            }
            else
            {
                throw new ArgumentNullException(nameof(identificationInfo));
            }

            return result;
        }

        public void ClearIdentificationInfos()
        {
            lock (this)
            {
                prvUCbioApi.FastSearchEngine.ClearItems();
            }
        }

        public bool Compare(byte[] identificationInfo1, byte[] identificationInfo2)
        {
            bool result;

            // Only Compare passes a scope to the conversions; the scope is disposed when this
            // block ends, after Equals has produced the result.
            using (var scope = UnmanegedMemoryScope.Begin())
            {
                FingerprintData fingerprint1;
                FingerprintData fingerprint2;

                lock (LockObject)
                {
                    prvUCbioApi.SetTemplateFormat(TemplateFormat);
                    fingerprint1 = prvUCbioApi.ConvertToFingerprintData(identificationInfo1, scope);
                    fingerprint2 = prvUCbioApi.ConvertToFingerprintData(identificationInfo2, scope);

                    // Both conversions and the comparison run under the static lock; the stored
                    // set is not touched, so lock(this) is not taken.
                    result = prvUCbioApi.Equals(fingerprint1, fingerprint2);
                }
            }

            return result;
        }

        public DeviceIdentificationType SupportedIdentificationType
        {
            get
            {
                return DeviceIdentificationType.Fingerprint;
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        public override string UniqueKey
        {
            get
            {
                // The full type name differs for each subclass, so each template format registers
                // under its own key.
                return GetType().FullName;
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // The flag makes repeated Dispose calls skip the native cleanup after the first, while
            // base.Dispose still runs on every call.
            if (!prvIsDisposed)
            {
                prvUCbioApi.FastSearchEngine.ClearItems();
                prvUCbioApi.Dispose();
                prvIsDisposed = true;
            }
        }
    }
}
