/*
 * Holds the schedule settings, each read and written through the inherited GetValue and SetValue,
 * with the class marked for XML serialization. Program.Init is the shared instance.
 * CommanderControl sets and saves these values, and CommanderService reads them to compute next
 * run times.
 */
using Solmevel;
using System;

namespace Minolin.Time.Commander.Service
{
	[Serialization(SerializationType.XmlSerialization)]
	public class ServiceInit : FileSettings
	{
		[Default("4:00")]
		public TimeSpan ProcessPeriod
		{
			get
			{
				return GetValue<TimeSpan>();
			}
			set
			{
				SetValue(value);
			}
		}
		[Default("18:10")]
		public TimeSpan ProcessStartTime
		{
			get
			{
				return GetValue<TimeSpan>();
			}
			set
			{
				SetValue(value);
			}
		}
		[Default("5:00")]
		public TimeSpan BackupPeriod
		{
			get
			{
				return GetValue<TimeSpan>();
			}
			set
			{
				SetValue(value);
			}
		}
		/// <summary>
		/// Unlike the three properties above, BackupStartTime and MaxBackupCount carry no Default
		/// attribute.
		/// </summary>
		public TimeSpan BackupStartTime
		{
			get
			{
				return GetValue<TimeSpan>();
			}
			set
			{
				SetValue(value);
			}
		}
		public int MaxBackupCount
		{
			get
			{
				return GetValue<int>();
			}
			set
			{
				SetValue(value);
			}
		}
	}
	
}
