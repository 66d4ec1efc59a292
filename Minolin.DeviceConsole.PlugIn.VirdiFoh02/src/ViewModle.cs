/*
 * Holds the bindable state of the fingerprint dialog: prompt text and image path, both captured
 * images and their quality strings, the OK flag and the cancel indicator. These go through
 * DataEntity's GetValue and SetValue, keyed by property name. The two FingerprintData values are
 * plain auto-properties outside that store.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.UI.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.PlugIn.VirdiFoh02
{
    class ViewModle : DataEntity //  کلاس مدلی که به ویو متصل می شود
    {
        public string ImageName { get { return this.GetValue<string>("ImageName"); } set { this.SetValue<string>("ImageName", value); } }
        public string MessageText { get { return this.GetValue<string>("MessageText"); } set { this.SetValue<string>("MessageText", value); } }
        /// <summary>
        /// Raw captures that Message compares and combines; uxCancle_Click checks that both are
        /// non-null.
        /// </summary>
        public FingerprintData FingerprintDataOne { get; set; }
        public FingerprintData FingerprintDataTwo { get; set; }
        public byte[] ImageOne { get { return this.GetValue<byte[]>("ImageOne"); } set { this.SetValue<byte[]>("ImageOne", value); } }
        public byte[] ImageTwo { get { return this.GetValue<byte[]>("ImageTwo"); } set { this.SetValue<byte[]>("ImageTwo", value); } }
        /// <summary>
        /// Set true after a local match or a terminal identification.
        /// </summary>
        public bool IsGetFinger { get { return this.GetValue<bool>("IsGetFinger"); } set { this.SetValue<bool>("IsGetFinger", value); } }
        public Visibility IsVisibilityCancel { get { return this.GetValue<Visibility>("IsVisibilityCancel"); } set { this.SetValue<Visibility>("IsVisibilityCancel", value); } }
        public string QualityFingerprintOne { get { return this.GetValue<string>("QualityFingerprintOne"); } set { this.SetValue<string>("QualityFingerprintOne", value); } }
        public string QualityFingerprintTwo { get { return this.GetValue<string>("QualityFingerprintTwo"); } set { this.SetValue<string>("QualityFingerprintTwo", value); } }
    }
}
