/*
 * Tests the shared helpers: AES encryption and decryption, the file content hash, and Loader
 * reading version, file name and product attributes from an assembly. The assembly-level Product
 * and AssemblyVersion attributes give Loader known values when it reads this test assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Minolin.Common;
using Minolin.Common.Encryption;
using Xunit;

// Marks this test assembly as a product part for Loader to read.
[assembly: Product(12, 345)]
[assembly: AssemblyVersion("1.2.3.4")]

namespace Minolin.Shared.Tests
{
    public class CommonTests
    {
        [Fact]
        public void AesRoundTrip()
        {
            var data = Encoding.UTF8.GetBytes("twenty bytes of data");
            byte[] key, iv;
            var encrypted = AES.Encrypt(data, out key, out iv);
            // Twenty bytes pad up to the next whole 16-byte AES block, giving 32.
            Assert.Equal(32, encrypted.Length);
            Assert.Equal(data, AES.Decrypt(encrypted, key, iv));
        }

        [Fact]
        public void AesRejectsWrongKeyAndEmptyData()
        {
            var key = new byte[16];
            var iv = new byte[16];
            var encrypted = AES.Encrypt(Encoding.UTF8.GetBytes("secret"), key, iv);
            var wrongKey = new byte[16];
            wrongKey[0] = 1;
            // A key that differs in one byte must make decryption throw rather than return other
            // bytes.
            Assert.Throws<CryptographicException>(() => AES.Decrypt(encrypted, wrongKey, iv));
            // Empty input is refused with ArgumentNullException rather than giving an empty
            // result.
            Assert.Throws<ArgumentNullException>(() => AES.Encrypt(new byte[0], key, iv));
        }

        [Fact]
        public void ContentHashOfFile()
        {
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "abc");
                // MD5("abc") = 900150983cd24fb0d6963f7d28e17f72
                Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", LoadContentFile.GetFileContentHash(path));
            }
            finally
            {
                File.Delete(path);
            }
            // The file is deleted by now, so a missing file hashes to an empty string instead of
            // throwing.
            Assert.Equal(string.Empty, LoadContentFile.GetFileContentHash(path));
        }

        [Fact]
        public void LoaderReadsManagedAssembly()
        {
            var loader = new Loader();
            Assert.True(loader.LoadAssembly(typeof(CommonTests).Assembly.Location));
            Assert.Equal(new Version(1, 2, 3, 4), loader.Version);
            // FileName has no directory part; the version and both IDs come from the attributes at
            // the top of this file.
            Assert.Equal("Minolin.Shared.Tests.dll", loader.FileName);
            Assert.Equal(12, loader.FileID);
            Assert.Equal(345L, loader.PartID);
        }

        [Fact]
        public void LoaderMissingFileIsVersionZeroAndNonAssemblyFails()
        {
            var loader = new Loader();
            // A random file name that does not exist: LoadAssembly still returns true and Version
            // stays 0.0.0.0.
            Assert.True(loader.LoadAssembly(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dll")));
            Assert.Equal(new Version(), loader.Version);

            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "not an assembly");
                // A text file fails to load, so the call returns false and Version stays at its
                // default.
                Assert.False(loader.LoadAssembly(path));
                Assert.Equal(new Version(), loader.Version);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
