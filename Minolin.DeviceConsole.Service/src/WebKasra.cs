/*
 * Sends an attendance notice by HTTP POST to a host read once from settings, with employee code,
 * date, traffic type and device name in the query string and an empty body.
 */
using Minolin.DeviceConsole.Service.Properties;
using System;
using System.Net.Http;

namespace Minolin.DeviceConsole.Service
{
    public class WebKasra
    {
        static string BaseAddress;
        static WebKasra()
        {
             BaseAddress = Settings.Default.KasraWebAddress;

        }
        public static bool SendLog(long EmployeeCode , DateTime date , string trafficType ,string deviceName)
        {
            HttpClient httpClient = new HttpClient();

            var content = new StringContent("");
            content.Headers.Add("ContentType", "application/json");

            string address = $"http://{BaseAddress}/lego.web/Api/BioManager/NotificationAttendance/SendNotify?jsoninput={{'Message':'EmployeeCode:{EmployeeCode}  -  Date: {date} TrafficType:{trafficType}  -  Device : {deviceName} '}}";

            var t = httpClient.PostAsync(address, content);
            try
            {
                // A failed or slower-than-one-second request gives false; any completed response,
                // whatever its status code, gives true.
                t.Wait(1000);
            }
            catch (AggregateException)
            {
                return false;
            }
            return t.IsCompleted;
            
        }
    }
}
