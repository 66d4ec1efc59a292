// Stand-in for AxFP_CLOCK, the ActiveX control wrapper of the Talrilia clock OCX that 071 hosts in a
// form. It holds no protocol: each call is handed on to the FP_CLOCK stand-in (stubs/FP_CLOCKLib),
// which answers from the plain in-memory terminal at the address given. Only the members that 071
// calls are here.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxFP_CLOCKLib
{
    public class AxFP_CLOCK : Control, ISupportInitialize
    {
        /// <summary>
        /// Each call goes straight to a plain FP_CLOCK object made with this control, with nothing
        /// hosted. The generated wrapper is an AxHost and throws InvalidActiveXStateException when
        /// a method is called before the ActiveX control exists; this one never does.
        /// </summary>
        readonly FP_CLOCKLib.FP_CLOCK prvOcx = new FP_CLOCKLib.FP_CLOCK();

        public AxHost.State OcxState { get; set; }

        public bool ReadMark
        {
            get { return prvOcx.ReadMark; }
            set { prvOcx.ReadMark = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public bool SetIPAddress(ref string IPAddress, int dwPortNumber, int dwPassWord) => prvOcx.SetIPAddress(ref IPAddress, dwPortNumber, dwPassWord);

        public bool OpenCommPort(int dwMachineNumber) => prvOcx.OpenCommPort(dwMachineNumber);

        public void CloseCommPort() => prvOcx.CloseCommPort();

        public bool GetLastError(ref int dwErrorCode) => prvOcx.GetLastError(ref dwErrorCode);

        public bool EnableDevice(int dwMachineNumber, int bFlag) => prvOcx.EnableDevice(dwMachineNumber, bFlag);

        public bool SetDeviceTime(int dwMachineNumber) => prvOcx.SetDeviceTime(dwMachineNumber);

        public bool GetDeviceTime(int dwMachineNumber, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwDayOfWeek)
            => prvOcx.GetDeviceTime(dwMachineNumber, ref dwYear, ref dwMonth, ref dwDay, ref dwHour, ref dwMinute, ref dwDayOfWeek);

        public bool GetProductCode(int dwMachineNumber, ref string lpszProductCode) => prvOcx.GetProductCode(dwMachineNumber, ref lpszProductCode);

        public bool ReadAllGLogData(int dwMachineNumber) => prvOcx.ReadAllGLogData(dwMachineNumber);

        public bool GetAllGLogDataWithSecond(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode, ref int dwWorkCode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond)
            => prvOcx.GetAllGLogDataWithSecond(dwMachineNumber, ref dwTMachineNumber, ref dwEnrollNumber, ref dwEMachineNumber, ref dwVerifyMode, ref dwWorkCode, ref dwInOutMode, ref dwYear, ref dwMonth, ref dwDay, ref dwHour, ref dwMinute, ref dwSecond);

        public bool ReadGeneralLogData(int dwMachineNumber) => prvOcx.ReadGeneralLogData(dwMachineNumber);

        public bool GetGeneralLogDataWithSecond(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode, ref int dwWorkCode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond)
            => prvOcx.GetGeneralLogDataWithSecond(dwMachineNumber, ref dwTMachineNumber, ref dwEnrollNumber, ref dwEMachineNumber, ref dwVerifyMode, ref dwWorkCode, ref dwInOutMode, ref dwYear, ref dwMonth, ref dwDay, ref dwHour, ref dwMinute, ref dwSecond);

        public bool EmptyGeneralLogData(int dwMachineNumber) => prvOcx.EmptyGeneralLogData(dwMachineNumber);
    }
}
