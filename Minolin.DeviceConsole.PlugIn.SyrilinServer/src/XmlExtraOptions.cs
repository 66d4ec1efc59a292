/*
 * Loads the run schedule for one device name from ExtraOptions.xml in the application base
 * directory, and reports whether the current time falls inside one of its windows. The constructor
 * scans each Device under the DeviceTypes root; for every device whose comma-separated Name list
 * contains the given name, ignoring case and surrounding spaces, it adds the Time entries and
 * takes RunUntil. A missing file or no match leaves the defaults: one 02:00 start and a two-hour
 * window. IsCheckNowTime compares the local time of day with each start plus RunUntil.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
    public class XmlExtraOptions
    {
        /// <summary>
        /// Start times of day; RunUntil is the length of the window after each one.
        /// </summary>
        private List<TimeSpan> prvTimes;
        private TimeSpan prvRunUntil;

        public XmlExtraOptions(string checkname)
        {
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ExtraOptions.xml"))
            {
                XmlDocument xmlDocument = new System.Xml.XmlDocument();
                // A null resolver stops the loader from fetching external DTDs or entities that
                // the file references.
                xmlDocument.XmlResolver = null;
                try
                {
                    xmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "ExtraOptions.xml");
                    // LastChild is treated as the root, so the DeviceTypes element must be the
                    // document's last node.
                    if (xmlDocument.LastChild.Name == "DeviceTypes")
                    {
                        foreach (XmlNode device in xmlDocument.LastChild.ChildNodes)
                        {
                            // Every child of the root must be a Device, and each Device's first
                            // child must be Name; anything else aborts loading.
                            if (device.Name == "Device")
                            {
                                if (device.FirstChild.Name == "Name")
                                {

                                    string[] names = device.FirstChild.InnerText.Split(',');
                                    foreach (string name in names)
                                    {
                                        // Matches are not exclusive: several matching devices, or
                                        // a name listed twice, add their times again, and the last
                                        // match sets RunUntil.
                                        if (checkname.Trim().ToUpper() == name.Trim().ToUpper())
                                        {
                                            XmlNode timesNode = device.SelectSingleNode("Times");
                                            if (timesNode != null)
                                            {
                                                foreach (XmlNode timeNode in timesNode)
                                                {
                                                    if (timeNode.Name == "Time")
                                                    {
                                                        if (prvTimes == null)
                                                            prvTimes = new List<TimeSpan>();
                                                        prvTimes.Add(TimeSpan.Parse(timeNode.InnerText));
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                throw new FileFormatException("Canot find Times in Device node");
                                            }

                                            // A matched device without a RunUntil node fails with
                                            // a null dereference, which the catch below also
                                            // wraps.
                                            XmlNode runUntilNode = device.SelectSingleNode("RunUntil");
                                            prvRunUntil = TimeSpan.Parse(runUntilNode.InnerText);
                                        }
                                    }

                                }
                                else
                                {
                                    throw new FileFormatException("Canot find Name in Device node");
                                }
                            }
                            else
                            {
                                throw new FileFormatException("Canot find Device node");
                            }
                                
                        }
                    }
                    else
                    {
                        throw new FileFormatException("Canot find DeviceTypes node");
                    }
                }
                catch (Exception e)
                {
                    // Every failure in the try, including the format errors thrown above and
                    // TimeSpan.Parse errors, surfaces as FileLoadException with the cause as the
                    // inner exception.
                    throw new FileLoadException("Can not load ExtraOptions", e);
                }
            }
            // Zero means RunUntil was never set or was given as 00:00:00; both fall back to two
            // hours.
            if (prvRunUntil.Ticks == 0)
            {
                prvRunUntil = new TimeSpan(2, 0, 0);
            }
            if (prvTimes == null || prvTimes.Count == 0)
            {
                if (prvTimes == null)
                    prvTimes = new List<TimeSpan>();
                prvTimes.Add(new TimeSpan(2, 0, 0));
            }
        }

        public TimeSpan RunUntil { get => prvRunUntil; }
        /// <summary>
        /// Returns the live list, so changes made by callers affect IsCheckNowTime.
        /// </summary>
        public List<TimeSpan> Times { get => prvTimes; }

        public bool IsCheckNowTime()
        {
            if (prvTimes != null)
            {
                TimeSpan timeSpan = DateTime.Now.TimeOfDay;
                foreach (var time in prvTimes)
                {
                    // Both bounds are inclusive: start 02:00 with RunUntil 02:00 returns true from
                    // 02:00 through 04:00 local time.
                    if(time <= timeSpan && timeSpan <= time.Add(RunUntil))
                    {
                        return true;
                    }
                }
            }
            return false;

        }
    }
}
