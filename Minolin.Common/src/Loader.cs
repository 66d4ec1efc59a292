using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;

namespace Minolin.Common {
    /// <summary>
    /// Represets a .NET assembly or a file that its verion can be gotten 
    /// from its FileVersionInfo 
    /// </summary>
    public class Loader : MarshalByRefObject {

        /// <summary>
        /// This method make <see cref="Loader"/> lives forever, the Lifetime lease 
        /// will become infinite.
        /// </summary>
        /// <returns>Returns null as InitializeLifetimeService must be foreverable</returns>
        public override object InitializeLifetimeService() {
            return null;
        }

        /// <summary>
        /// A missing file counts as success and sets Version to 0.0, leaving FileName as it was. A
        /// load failure returns false and changes nothing. FileID and PartID come from the
        /// assembly's ProductAttribute when it has one.
        /// </summary>
        public bool LoadAssembly(string path) {
            if (!File.Exists(path)) {
                Version = new Version();
                return true;
            }
            try {
                // The name read from the file is resolved by normal binding, so an assembly
                // already loaded under that name may be used instead of this path.
                var Asm = Assembly.Load(AssemblyName.GetAssemblyName(path));
                Version = Asm.GetName().Version;
                FileName = Asm.ManifestModule.Name;
                var product = (ProductAttribute)Attribute.GetCustomAttribute(Asm, typeof(ProductAttribute));
                if (product != null) {
                    FileID = product.FileID;
                    PartID = product.PartID;
                }
                return true;
            }
            catch {
                return false;
            }
        }
        /// <summary>
        /// Unlike LoadAssembly, a missing file returns true without setting any property.
        /// </summary>
        public bool LoadUnmanagedAssembly(string path) {
            if (!File.Exists(path)) {
                return true;
            }
            try {
                uint Handle;
                uint Size = (uint)GetFileVersionInfoSize(path, out Handle);
                if (Size == 0) {
                    return false;
                }
                var Pointer = Marshal.AllocHGlobal((int)Size);
                if (!GetFileVersionInfo(path, Handle, Size, Pointer)) {
                    return false;
                }
                //Get the correct language
                {
                    uint Length;
                    IntPtr Value;
                    if (!VerQueryValue(Pointer, @"\VarFileInfo\Translation", out Value, out Length)) {
                        return false;
                    }
                    // The translation entry holds language and code page as two 16-bit values
                    // forming the eight-hex-digit key, e.g. 0x0409 and 0x04B0 give "040904B0".
                    var LowOrder = Marshal.ReadInt16(Value, 0);
                    var HighOrder = Marshal.ReadInt16(Value, 2);

                    if (!VerQueryValue(Pointer, @"\StringFileInfo\" + LowOrder.ToString("X4") + HighOrder.ToString("X4") + @"\FileVersion", out Value, out Length)) {
                        return false;
                    }
                    // Version is set before the description is parsed, so a later failure still
                    // leaves it changed. A non-numeric dotted string throws and returns false.
                    Version = new Version(Marshal.PtrToStringAnsi(Value));
                    if (!VerQueryValue(Pointer, @"\StringFileInfo\" + LowOrder.ToString("X4") + HighOrder.ToString("X4") + @"\FileDescription", out Value, out Length)) {
                        return false;
                    }
                    // The description must be "fileId;partId", e.g. "12;345". Without ';'
                    // Escapes[1] throws, and "12;" gives a null PartID.
                    var Escapes = Marshal.PtrToStringAnsi(Value).Split(new[] { ';' });
                    FileID = int.Parse(Escapes[0]);
                    if (!string.IsNullOrEmpty(Escapes[1])) {
                        PartID = int.Parse(Escapes[1]);
                    }
                    else {
                        PartID = null;
                    }
                    return true;
                }
            }
            catch {
                return false;
            }
        }

        [DllImport("version.dll")]
        static extern bool GetFileVersionInfo(string fileName, uint handle, uint size, IntPtr block);
        [DllImport("version.dll")]
        static extern int GetFileVersionInfoSize(string fileName, out uint handle);
        [DllImport("version.dll")]
        static extern bool VerQueryValue(IntPtr block, string
           format, out IntPtr value, out uint len);

        public Version Version { get; private set; }
        public int FileID { get; private set; }
        public long? PartID { get; private set; }
        public string FileName { get; private set; }
    }
}
