/*
 * Checks with DataContractSerializer that the Silverlight client's generated data types match the
 * Time services' wire format. Read parses a hand-written XML document into a client type.
 * RoundTrip writes an object with the serializer of its own type and reads it back as another
 * type, which works only when both declare the same contract name, namespace and members. Tests
 * cover Result in both directions, Announcement with inherited members, Device with a nested
 * parameter list, and TrafficCallbackData with a nil member.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Xunit;
using Client = Minolin.Time.Silverlight.General;

namespace Minolin.SilverlightGeneral.Tests
{
    // The client's data types against what the Time services put on the wire: the server's own
    // types where they are in the build, otherwise the XML their data contracts declare (the
    // server's classes have no attributes, so each is named after its class and CLR namespace,
    // with its public properties as members in name order).
    public class DataContractTests
    {
        internal static T Read<T>(string xml)
        {
            using (var reader = System.Xml.XmlReader.Create(new StringReader(xml)))
                return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
        }

        /// <summary>
        /// Uses the serializer for the value's runtime type on write and for T on read. A root name
        /// or namespace mismatch makes ReadObject throw, and a member present on only one side is
        /// left at its default.
        /// </summary>
        internal static T RoundTrip<T>(object value)
        {
            var stream = new MemoryStream();
            new DataContractSerializer(value.GetType()).WriteObject(stream, value);
            stream.Position = 0;
            return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
        }

        [Fact]
        public void ServerResultReadsAsTheReferenceResultAndBack()
        {
            // These are different CLR types in different namespaces; the round trip works only if
            // both map to one data contract, including the ErrorType enum member names.
            var server = new Minolin.Time.Framework.Result { IsSucceeded = false, ErrorType = Minolin.Time.Framework.ErrorType.DuplicatedName, Value = "7" };
            var client = RoundTrip<Client.OrganizationServiceReference.Result>(server);
            Assert.False(client.IsSucceeded);
            Assert.Equal(Client.OrganizationServiceReference.ErrorType.DuplicatedName, client.ErrorType);
            Assert.Equal("7", client.Value);

            // The reverse direction, from a second client service reference's Result to the server
            // type.
            var back = RoundTrip<Minolin.Time.Framework.Result>(new Client.GeneralServiceReference.Result { IsSucceeded = true, Value = "12" });
            Assert.True(back.IsSucceeded);
            Assert.Equal("12", back.Value);
        }

        [Fact]
        public void AnnouncementReadsBaseAndOwnMembersAsTheOrganizationServerWritesThem()
        {
            const string ns = "http://schemas.datacontract.org/2004/07/Minolin.Time.Organization";
            // Base type members come first, then the type's own, each group in alphabetical order.
            // DataContractSerializer reads in this order and skips elements out of place, so the
            // order is part of the contract.
            string xml = "<Announcement xmlns=\"" + ns + "\" xmlns:a=\"http://schemas.microsoft.com/2003/10/Serialization/Arrays\">" +
                "<AnnouncementID>4</AnnouncementID><AnnouncementTitle>Holiday</AnnouncementTitle><AnnouncementType>2</AnnouncementType>" +
                "<EndDate>2026-03-20T00:00:00</EndDate><HasAccess>true</HasAccess><StartDate>2026-03-01T00:00:00</StartDate>" +
                "<Content>Closed</Content><Targets><a:int>3</a:int><a:int>9</a:int></Targets></Announcement>";
            var a = Read<Client.OrganizationServiceReference.Announcement>(xml);
            Assert.Equal(4, a.AnnouncementID);
            Assert.Equal("Holiday", a.AnnouncementTitle);
            Assert.True(a.HasAccess);
            Assert.Equal(new DateTime(2026, 3, 20), a.EndDate);
            Assert.Equal("Closed", a.Content);
            // Targets arrives as int elements in the serialization Arrays namespace.
            Assert.Equal(new[] { 3, 9 }, a.Targets.ToArray());
        }

        [Fact]
        public void DeviceCarriesItsParametersInTheDeviceServersContract()
        {
            var device = new Client.DeviceServiceReference.Device { DeviceID = 5, DeviceName = "Gate", Parameters = new System.Collections.ObjectModel.ObservableCollection<Client.DeviceServiceReference.DeviceParameter>() };
            device.Parameters.Add(new Client.DeviceServiceReference.DeviceParameter { ParameterID = 1, ParameterValue = "192.168.0.10" });
            var stream = new MemoryStream();
            // Serializes the client type and checks the XML the device server expects: the root
            // name and namespace, and each parameter under Parameters as a DeviceParameter
            // element.
            new DataContractSerializer(typeof(Client.DeviceServiceReference.Device)).WriteObject(stream, device);
            var root = System.Xml.Linq.XElement.Parse(Encoding.UTF8.GetString(stream.ToArray()));
            Assert.Equal("{http://schemas.datacontract.org/2004/07/Minolin.Time.Device}Device", root.Name.ToString());
            var parameter = root.Elements().Single(e => e.Name.LocalName == "Parameters").Elements().Single();
            Assert.Equal("DeviceParameter", parameter.Name.LocalName);
            Assert.Equal("192.168.0.10", parameter.Elements().Single(e => e.Name.LocalName == "ParameterValue").Value);
        }

        [Fact]
        public void TrafficCallbackDataReadsTheLogInServicesCallback()
        {
            string xml = "<TrafficCallbackData xmlns=\"http://schemas.datacontract.org/2004/07/Minolin.Time.Silverlight.Web.Web_Services\">" +
                "<DeviceName>Gate</DeviceName><FirstName>Sara</FirstName><OfficeID i:nil=\"true\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"/>" +
                "<PersonelCode>1001</PersonelCode><TrafficDateTime>2026-03-01T08:00:00</TrafficDateTime><WorkGroupID>3</WorkGroupID></TrafficCallbackData>";
            var data = Read<Client.LogInServiceReference.TrafficCallbackData>(xml);
            Assert.Equal("Sara", data.FirstName);
            // The element is sent as nil and reads as null, so OfficeID must be a nullable type on
            // the client.
            Assert.Null(data.OfficeID);
            Assert.Equal(3, data.WorkGroupID);
            Assert.Equal(new DateTime(2026, 3, 1, 8, 0, 0), data.TrafficDateTime);
        }
    }
}
