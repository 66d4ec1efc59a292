/*
 * Turns uploaded data into typed DeviceData records. For AttendancePhoto the whole binary stream
 * becomes a single record; for any other type the stream is read as ASCII text and each line
 * becomes one record. Initialize has to be called after construction, because until then Data is
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public class DataAvailableEventArgs<T> : EventArgs where T : DeviceData
    {

        public void Initialize(String serialNumber, String stamp, Stream rawData)
        {
            SerialNumber = serialNumber;
            Stamp = stamp;

            if (typeof(T) == typeof(AttendancePhoto))
            {
                Data = new T[1];
                T data = Activator.CreateInstance<T>();
                data.Initialize(rawData);
                Data[0] = data;

            }
            else
            {
                List<T> record = new List<T>();
                StreamReader str = new StreamReader(rawData, Encoding.ASCII);
                String content = str.ReadToEnd();
                String c = null;

                StringReader str2 = new StringReader(content);
                // ReadLine ends a line at \n, \r or \r\n; an empty line still yields a record,
                // with one empty field under key "0".
                while ((c = str2.ReadLine()) != null)
                {
                    T data = Activator.CreateInstance<T>();
                    data.Initialize(c);
                    record.Add(data);
                }

                Data = record.ToArray();
            }

        }

        public String Stamp { get; private set; }

        public String SerialNumber
        {
            get;
            private set;
        }

        public Result Result { get; set; }

        public T[] Data { get; private set; }

    }
}
