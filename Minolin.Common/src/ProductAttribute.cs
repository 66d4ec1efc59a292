/*
 * Assembly-level attribute that carries a file number and an optional part number, which
 * Loader.LoadAssembly reads.
 */
using System;

namespace Minolin.Common
{
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    public sealed class ProductAttribute : Attribute
    {
        public ProductAttribute(int fileID, long partID) {
            this.FileID = fileID;
            this.PartID = partID;
        }

        /// <summary>
        /// PartID stays null with this constructor.
        /// </summary>
        public ProductAttribute(int fileID) {
            this.FileID = fileID;
        }
        
        public int FileID { get; private set; }
        public long? PartID { get; private set; }

    }
}
