/*
 * Plain data holder for one traffic log entry: employee code, device name, optional face image
 * bytes, traffic and identification types, date and a numeric traffic type code.
 */
using Minolin.DeviceConsole.ClientSocket;
using System;

namespace Minolin.DeviceConsole.Service
{
    class ImportSqlLogData
    {
        public int ID { get; set; }
        public string DeviceName { get; set; }
        public long EmployeeCode { get; set; }
        public byte [] FaceShot { set; get; }
        public TrafficType TrafficType { get; set; }
        public IdentificationType IdenType { get; set; }
        public DateTime TrafficDate { get; set; }

        public int TrafficTypeCode { get; set; }

    }
    
}
