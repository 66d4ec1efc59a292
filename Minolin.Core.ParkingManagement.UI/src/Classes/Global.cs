using System.Collections.ObjectModel;
using System.IO;
using System.Net.Http;
using System.Text;
using Minolin.Core.ParkingManagement.PlugIn;
using Minolin.Core.ParkingManagement.PlugIns.PlugIn;
using Minolin.Core.ParkingManagement.UI.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Minolin.Core.ParkingManagement.UI.Classes;

/// <summary>
/// The client's link to the parking service (020): every call goes over HTTP to
/// http://{ServerIP}:{ServerPort}/{path}, with the signed-in user's token in the "token" header.
/// The address is the WebService section of appSettings.json beside the program.
/// </summary>
public static class Global
{
    private static readonly HttpClient prvClient = new();
    private static readonly string prvSettingsFile = Path.Combine(AppContext.BaseDirectory, "appSettings.json");

    static Global()
    {
        if (File.Exists(prvSettingsFile))
        {
            var service = JObject.Parse(File.ReadAllText(prvSettingsFile))["WebService"];
            ServerIP = (string?)service?["IPAddress"];
            ServerPort = (string?)service?["Port"];
        }
    }

    public static string? ServerIP { get; set; }
    public static string? ServerPort { get; set; }
    public static User? CurrentUser { get; set; }
    public static ObservableCollection<Parking>? Parkings { get; set; }
    public static ObservableCollection<DeviceType>? DeviceTypes { get; set; }
    public static ObservableCollection<Tariff>? Tariffs { get; set; }
    public static ObservableCollection<PlugInParameter>? PlugInParameters { get; set; }
    public static PlugInManager PlugInManager { get; set; } = null!;

    /// <summary>
    /// A card number read by the station's card reader.
    /// </summary>
    public static event EventHandler<string>? CardReceiveData;

    public class Result
    {
        public bool IsSuccess { get; set; }
        public int StatusCode { get; set; }
        public string? Message { get; set; }
    }

    public class Result<T> : Result
    {
        public T? Value { get; set; }
    }

    /// <summary>
    /// Writes the server address into appSettings.json, where ConfigUi and the next start read it.
    /// </summary>
    public static void SaveServerAddress(string ip, string port)
    {
        ServerIP = ip;
        ServerPort = port;
        var json = File.Exists(prvSettingsFile) ? JObject.Parse(File.ReadAllText(prvSettingsFile)) : new JObject();
        json["WebService"] = new JObject { ["IPAddress"] = ip, ["Port"] = port };
        File.WriteAllText(prvSettingsFile, json.ToString());
    }

    /// <summary>
    /// Loads the plug-ins beside the program and opens the card reader on the station's COM port
    /// (user settings); each card read is raised as CardReceiveData.
    /// </summary>
    public static void StartPlugIns()
    {
        var path = Path.Combine(AppContext.BaseDirectory, "PlugIns");
        Directory.CreateDirectory(path);
        PlugInManager = new PlugInManager(path);
        var settings = UserSettings.Instanse;
        if (settings.ComPort != null && PlugInManager.PlugIns.TryGetValue(typeof(ICardReaderPlugIn), out var readers))
        {
            foreach (ICardReaderPlugIn reader in readers.Values)
            {
                reader.ReceiveData += (s, e) => CardReceiveData?.Invoke(s, e.Item2);
                reader.Open(0, settings.ComPort, int.TryParse(settings.BaudRate, out var baud) ? baud : 9600);
            }
        }
    }

    public static Task<Result<T>> GetAsync<T>(string path) => SendAsync<T>(HttpMethod.Get, path, null);

    public static Task<Result<T>> PostAsync<T>(object? value, string path) => SendAsync<T>(HttpMethod.Post, path, value);

    public static Task<Result<T>> PutAsync<T>(object? value, string path) => SendAsync<T>(HttpMethod.Put, path, value);

    public static async Task<Result> PutAsync(object? value, string path) => await SendAsync<object>(HttpMethod.Put, path, value);

    /// <summary>
    /// path ends with the query name ("BlackList?id"); the value is appended as "=value".
    /// </summary>
    public static Task<Result<T>> DeleteAsync<T>(string path, object value) => SendAsync<T>(HttpMethod.Delete, path + "=" + value, null);

    private static async Task<Result<T>> SendAsync<T>(HttpMethod method, string path, object? value)
    {
        var result = new Result<T>();
        try
        {
            using var request = new HttpRequestMessage(method, $"http://{ServerIP}:{ServerPort}/{path}");
            if (CurrentUser?.Token != null)
                request.Headers.Add("token", Convert.ToBase64String(CurrentUser.Token));
            if (method == HttpMethod.Post || method == HttpMethod.Put)
                request.Content = new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
            using var response = await prvClient.SendAsync(request).ConfigureAwait(false);
            var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            result.StatusCode = (int)response.StatusCode;
            result.IsSuccess = response.IsSuccessStatusCode;
            if (result.IsSuccess)
            {
                if (!string.IsNullOrWhiteSpace(body))
                    result.Value = JsonConvert.DeserializeObject<T>(body);
            }
            else
                result.Message = ReadError(body) ?? $"{result.StatusCode} {response.ReasonPhrase}";
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException or JsonException or UriFormatException)
        {
            result.IsSuccess = false;
            result.Message = ex.Message;
        }
        return result;
    }

    /// <summary>
    /// The service answers errors as a problem (title, status, detail) or as a JSON string.
    /// </summary>
    private static string? ReadError(string body)
    {
        if (string.IsNullOrWhiteSpace(body))
            return null;
        try
        {
            var token = JToken.Parse(body);
            if (token.Type == JTokenType.String)
                return (string?)token;
            var problem = token.ToObject<ProblemDetails>();
            return problem?.Detail ?? problem?.Title;
        }
        catch (JsonException)
        {
            return body;
        }
    }

    public static T DeepClone<T>(this T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value))!;

    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items) => new(items);

    public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
    {
        foreach (var item in items)
            collection.Add(item);
    }
}
