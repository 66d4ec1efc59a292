/*
 * Turns a device upload body into an array of typed records. For AttendancePhoto the whole stream
 * becomes one record. For any other type, each ASCII text line becomes one record through
 * DeviceData.Initialize. Call Initialize after the parameterless constructor and before reading
 * Data, Stamp or SerialNumber; until then they are null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Minolin.ZK.DeviceManager.Server.Service {
	public class DataAvailableEventArgs<T>:EventArgs where T:DeviceData {
		public void Initialize(string serialNumber,string stamp,Stream rawData) {
			this.SerialNumber = serialNumber;
			this.Stamp = stamp;
			// The photo body is handed over as a raw stream and is never read as text.
			if(typeof(T) == typeof(AttendancePhoto)) {
				Data = new T[1];
				T data = Activator.CreateInstance<T>();
				data.Initialize(rawData);
				Data[0] = data;
			} else {
				List<T> attendances = new List<T>();
				StreamReader rawDataReader = new StreamReader(rawData,Encoding.ASCII);
				string fullData = rawDataReader.ReadToEnd();
				// The contents of UserInfo bodies are kept out of the trace log.
				string loggedData = typeof(T) == typeof(UserInfo) ? "<user records omitted>" : fullData;
				Program.Logger.AddLog($"PostCdata1 serialNumber ={serialNumber} Data:{loggedData}", Solmevel.LoggingLevel.Trace);
				string combinedData = null;
				StringReader fullDataReader = new StringReader(fullData);
				// ReadLine splits on "\n", "\r\n" or "\r". A trailing newline adds no record, but
				// a blank line inside the body does. So "a\n\nb" gives three records, and an empty
				// body gives an empty array.
				while((combinedData = fullDataReader.ReadLine()) != null) {
					T attendance = Activator.CreateInstance<T>();
					attendance.Initialize(combinedData);
					attendances.Add(attendance);
				}
				Data = attendances.ToArray();
			}
		}
		public DataAvailableEventArgs() {}
		public string Stamp { get; private set; }
		public string SerialNumber { get; private set; }
		public Result Result { get; set; }
		public T[] Data { get; private set; }
	}
}
