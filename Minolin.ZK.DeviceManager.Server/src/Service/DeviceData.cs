/*
 * Parses device upload records into a field dictionary with lowercase keys, plus raw image bytes
 * for photo records. The Stream overload serves only AttendancePhoto and the string overload
 * serves every other subclass; each throws InvalidOperationException when called on the wrong
 * kind. Items without '=' are stored with their index as the key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Minolin.ZK.DeviceManager.Server.Service {
	public abstract class DeviceData {
		protected Dictionary<string,string> DataFields { get; private set; }
		protected byte[] AttPhoto { get; private set; }

		/// <summary>
		/// Bytes before the first zero byte are ASCII metadata lines split on '\n'. Everything
		/// after that zero becomes AttPhoto, later zero bytes included, and the first zero itself
		/// is dropped.
		/// </summary>
		public void Initialize(Stream data) {
			if(!(this is AttendancePhoto)) {
				throw new InvalidOperationException();
			}
			MemoryStream metadataStream = new MemoryStream();
			MemoryStream binaryStream = new MemoryStream();


			byte[] buffer = new byte[1];
			bool metdata = false;
			while(data.Read(buffer,0,1) > 0) {
				if(!metdata && buffer[0] == 0) {
					metdata = true;
				} else {
					if(metdata) {
						binaryStream.Write(buffer,0,1);
					} else {
						metadataStream.Write(buffer,0,1);
					}
				}
			}
			buffer = metadataStream.ToArray();
			metadataStream.Dispose();
			string metadata = Encoding.ASCII.GetString(buffer,0,buffer.Length);
			string[] items = metadata.Split('\n');
			DataFields = new Dictionary<string,string>();
			for(int i = 0; i < items.Length; i++) {
				string[] pair = items[i].Split('=');
				// Add throws ArgumentException on a repeated key, e.g. two lines that both start
				// with 'pin='.
				if(pair.Length == 1)
					DataFields.Add(i.ToString(),pair[0]);
				else
					DataFields.Add(pair[0].ToLower(),pair[1]);
			}
			AttPhoto = binaryStream.ToArray();
			binaryStream.Dispose();
		}
		public void Initialize(string data) {
			if(this is AttendancePhoto) {
				throw new InvalidOperationException();
			}
			DataFields = new Dictionary<string,string>();
			if(data == null)
				throw new ArgumentNullException("data");
			string[] items = data.Split('\t');
			for(int i = 0; i < items.Length; i++) {
				// Items are tab-separated, and each is split at its first '=' only, so 'a=b=c'
				// maps 'a' to 'b=c'.
				string[] pair = items[i].Split(new char[] { '=' },2);
				if(pair.Length == 1)
					DataFields.Add(i.ToString(),pair[0]);
				else
					DataFields.Add(pair[0].ToLower(),pair[1]);
			}

		}
	}
}
