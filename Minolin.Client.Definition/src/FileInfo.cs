/*
 * Describes one file as a serializable data-contract entity with a name, version, path, numeric ID
 * and kind. Each property reads and writes through the DataEntity base's GetValue and SetValue
 * under a string key matching its own name, so a key must stay in step with its property. FileType
 * is a byte-backed enum, listed as a known type for the serializer.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.Client.Definition
{
    [Serializable]
    [DataContract(Namespace = "http://www.vendor.example/client/entities")]
    [KnownType(typeof(FileType))]
    public class FileInfo : DataEntity
    {
        public string FileName
        {
            get { return GetValue<string>("FileName"); }
            set { SetValue("FileName", value); }
        }

        public string Version
        {
            get { return GetValue<string>("Version"); }
            set { SetValue("Version", value); }
        }

        public string Path
        {
            get { return GetValue<string>("Path"); }
            set { SetValue("Path", value); }
        }

        public int ID
        {
            get { return GetValue<int>("ID"); }
            set { SetValue("ID", value); }
        }

        public FileType FileType
        {
            get { return GetValue<FileType>("FileType"); }
            set { SetValue("FileType", value); }
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/client/entities")]
    public enum FileType : byte
    {
        /// <summary>
        /// Numbering starts at 1, so a FileType of 0 matches none of these names.
        /// </summary>
        [EnumMember]
        ManagedAssembly = 1,
        [EnumMember]
        UnmanagedAssembly = 2,
        [EnumMember]
        Content = 3,
        [EnumMember]
        Script = 4
    }
}
