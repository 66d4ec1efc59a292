using System;
using zkemkeeper;

namespace Minolin.DeviceConsole.PlugIn.VF600Server
{
    public abstract partial class ZKServer
    {
        /// <summary>
        /// Runs first on the dispatcher's STA thread: the COM object is created there, the thread
        /// every CZKEM call runs on, and its events are joined.
        /// </summary>
        private void InitializeFace(object sender, EventArgs e)
        {
            prvFace = new CZKEM();
            prvFace.OnAttTransactionEx += prvFace_OnAttTransactionEx;
            prvFace.OnEnrollFingerEx += PrvFace_OnEnrollFingerEx;
        }
    }
}
