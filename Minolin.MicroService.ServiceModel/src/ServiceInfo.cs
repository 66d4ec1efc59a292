/*
 * Describes one service by its ID, base URL and description, and turns it into and out of the byte
 * layout carried inside discovery packets. Its methods also make blocking HTTP calls against that
 * base URL, sending a caller's token as base64 in a "token" header. Each call maps the outcome to
 * a Result: transport errors become 500 with the exception message, any 2xx becomes 200 or 204,
 * and other statuses go through ReadError or the status and reason phrase.
 */
using Minolin.MicroService.ServiceModel.Records;
using System;
using System.Buffers;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;

namespace Minolin.MicroService.ServiceModel
{
	public class ServiceInfo
	{
		/// <summary>
		/// One client shared by every instance and call.
		/// </summary>
		private static readonly HttpClient HttpClient = new HttpClient();
		internal static ServiceInfo Deserialize(byte[] vs)
		{
			return new ServiceInfo(vs);
		}
		/// <summary>
		/// Reads the layout Serialize writes: a 16-byte GUID, a ushort length and ASCII URL, a
		/// ushort code page, then a ushort length and the description in that code page.
		/// </summary>
		private ServiceInfo(byte[] data)
		{
			using MemoryStream ms=new MemoryStream(data);
			using BinaryReader br=new BinaryReader(ms,Encoding.UTF8);
			ServiceID =new Guid(br.ReadBytes(16));
			var l=br.ReadUInt16();
			Url=Encoding.ASCII.GetString(br.ReadBytes(l));
			prvCodePage=br.ReadUInt16();
			l=br.ReadUInt16();
			// A code page the runtime cannot provide makes GetEncoding throw, which surfaces to
			// the caller as a parse failure.
			Description = Encoding.GetEncoding(prvCodePage).GetString(br.ReadBytes(l));
		}
		internal ServiceInfo(Guid serviceID, string url, ushort codePage, string description)
		{
			ServiceID = serviceID;
			Url=url??throw new ArgumentNullException(nameof(url));
			prvCodePage=codePage;
			Description=description??throw new ArgumentNullException(nameof(description));
		}

		public Result ValidateToken(string token, out UserInfo? userInfo)
		{
			HttpResponseMessage res;
			try
			{
				// Blocks until the response arrives; the token is appended to the query as given.
				res = HttpClient.GetAsync(Url + "/user/validatetoken?token=" + token).Result;
			}
			catch (Exception ex)
			{
				userInfo= null;
				return new Result(500,ex.Message);
			}
			if((int)res.StatusCode>=200 && (int)res.StatusCode < 300)
			{
				// A success with an empty body or no content type reports 204 and no user.
				if(res.Content.Headers.ContentLength==0 || res.Content.Headers.ContentType == null)
				{
					userInfo = null;
					return new Result(204,"No Content");
				}
				using var content = res.Content;
				userInfo = content.ReadFromJsonAsync<UserInfo>(new JsonSerializerOptions(JsonSerializerDefaults.Web)).Result;
				return new Result(200, "");
			}
			else
			{
				userInfo = null;
				if (res.Content.Headers.ContentLength > 0)
				{
					return ReadError(res);
				}
				else
					return new Result((int)res.StatusCode, res.ReasonPhrase??string.Empty);
			}
		}
		public Result Get<T>(byte[] token, string releativeUri, (string paramName, string value)[] @params, out T outParam)
		{
			// Pairs are joined as name=value with '&', as given; an empty array leaves just a
			// trailing '?'.
			var request = new HttpRequestMessage(HttpMethod.Get, $"{Url}/{releativeUri}?{string.Join("&", @params.Select(n => n.paramName + "=" + n.value))}");
			request.Headers.Add("token", Convert.ToBase64String(token));
			HttpResponseMessage res;
			try
			{
				res = HttpClient.SendAsync(request).Result;
			}
			catch (Exception ex)
			{
				outParam = default(T)!;
				return new Result(500, ex.Message);
			}
			if ((int)res.StatusCode >= 200 && (int)res.StatusCode < 300)
			{
				if (res.Content.Headers.ContentLength == 0 || res.Content.Headers.ContentType == null)
				{
					outParam = default(T)!;
					return new Result(204, "No Content");
				}
				using var content = res.Content;
				outParam = content.ReadFromJsonAsync<T>(new JsonSerializerOptions(JsonSerializerDefaults.Web)).Result;
				return new Result(200, "");
			}
			else
			{
				outParam = default(T)!;
				if (res.Content.Headers.ContentLength > 0)
				{
					return ReadError(res);
				}
				else
					return new Result((int)res.StatusCode, res.ReasonPhrase??string.Empty);
			}
		}

		/// <summary>
		/// A success with a body reads it as an int; non-success statuses always go through
		/// ReadError, which falls back to the status code when the body is not JSON.
		/// </summary>
		public Result Post<T>(byte[] token, string releativeUri, T value, out int? outParam)
		{
			using var request = new HttpRequestMessage(HttpMethod.Post, Url + "/" + releativeUri);
			request.Headers.Add("token",Convert.ToBase64String(token));
			request.Content = JsonContent.Create(value);
			HttpResponseMessage res;
			try
			{
				res = HttpClient.SendAsync(request).Result;
			}
			catch (Exception ex)
			{
				outParam = null;
				return new Result(500, ex.Message);
			}
			
			if ((int)res.StatusCode >= 200 && (int)res.StatusCode < 300)
			{
				if (res.Content.Headers.ContentLength == 0 || res.Content.Headers.ContentType == null)
				{
					outParam = null;
				}
				else
				{
					using var content = res.Content;
					outParam = content.ReadFromJsonAsync<int>(new JsonSerializerOptions(JsonSerializerDefaults.Web)).Result;
				}
				return new Result(200, "");
			}
			else
			{
				outParam = null;
				return ReadError(res);
			}
		}
		public Result Post<T>(byte[] token, string releativeUri, T value)
		{
			using var request = new HttpRequestMessage(HttpMethod.Post, Url + "/" + releativeUri);
			request.Headers.Add("token", Convert.ToBase64String(token));
			request.Content = JsonContent.Create(value);
			HttpResponseMessage res;
			try
			{
				res = HttpClient.SendAsync(request).Result;
			}
			catch (Exception ex)
			{
				return new Result(500, ex.Message);
			}

			if ((int)res.StatusCode >= 200 && (int)res.StatusCode < 300)
			{
				return new Result(200, "");
			}
			else
			{
				return ReadError(res);
			}
		}
		public Result Put<T>(byte[] token, string releativeUri, T value, out byte[]? outParam)
		{
			using var request = new HttpRequestMessage(HttpMethod.Put, Url + "/" + releativeUri);
			request.Headers.Add("token", Convert.ToBase64String(token));
			request.Content = JsonContent.Create(value);
			HttpResponseMessage res;
			try
			{
				res = HttpClient.SendAsync(request).Result;
			}
			catch (Exception ex)
			{
				outParam = default(byte[]);
				return new Result(500, ex.Message);
			}
			
			if ((int)res.StatusCode >= 200 && (int)res.StatusCode < 300)
			{
				if (res.Content.Headers.ContentLength == 0 || res.Content.Headers.ContentType == null)
				{
					outParam = default(byte[]);
				}
				else
				{
					using var content = res.Content;
					// System.Text.Json expects a byte array as a base64 string in the body.
					outParam = content.ReadFromJsonAsync<byte[]>(new JsonSerializerOptions(JsonSerializerDefaults.Web)).Result;
				}
				return new Result(200, "");
			}
			else
			{
				outParam = default(byte[]);
				return ReadError(res);
			}
		}
		public Result Put<T>(byte[] token, string releativeUri, T value)
		{
			using var request = new HttpRequestMessage(HttpMethod.Put, Url + "/" + releativeUri);
			request.Headers.Add("token", Convert.ToBase64String(token));
			request.Content = JsonContent.Create(value);
			HttpResponseMessage res;
			try
			{
				res = HttpClient.SendAsync(request).Result;
			}
			catch (Exception ex)
			{
				return new Result(500, ex.Message);
			}

			if ((int)res.StatusCode >= 200 && (int)res.StatusCode < 300)
			{
				return new Result(200, "");
			}
			else
			{
				return ReadError(res);
			}
		}
		/// <summary>
		/// The value is sent as a JSON body even on a DELETE request.
		/// </summary>
		public Result Delete<T>(byte[] token, string releativeUri, T value)
		{
			using var request = new HttpRequestMessage(HttpMethod.Delete, Url + "/" + releativeUri);
			request.Headers.Add("token", Convert.ToBase64String(token));
			request.Content = JsonContent.Create(value);
			HttpResponseMessage res;
			try
			{
				res = HttpClient.SendAsync(request).Result;
			}
			catch (Exception ex)
			{
				return new Result(500, ex.Message);
			}

			if ((int)res.StatusCode >= 200 && (int)res.StatusCode < 300)
			{
				return new Result(200, "");
			}
			else
			{
				return ReadError(res);
			}
		}

		// An error body is read as a JSON HttpError; a body that is not JSON gives the HTTP status.
		private static Result ReadError(HttpResponseMessage res)
		{
			HttpError? error;
			try
			{
				error = res.Content.ReadFromJsonAsync<HttpError>().Result;
			}
			catch (Exception)
			{
				return new Result((int)res.StatusCode, res.ReasonPhrase ?? string.Empty);
			}
			// A body that is the JSON literal null reads as a null error.
			if (error == null)
				return new Result(500, "Cannot read result from http response");
			// A missing Status gives code 0; the message prefers Title, then Detail, then a fixed
			// text.
			return new Result(error.Status ?? 0, error.Title ?? error.Detail ?? "No error message setted for this status code");
		}
		/// <summary>
		/// All four parts must be present: a non-empty GUID, a non-blank description and URL, and a
		/// code page above zero.
		/// </summary>
		public bool IsValid => ServiceID != Guid.Empty && !string.IsNullOrWhiteSpace(Description) && !string.IsNullOrWhiteSpace(Url) && prvCodePage > 0;
		public Guid ServiceID { get; }
		public string? Url { get; }
		public string Description { get; }
		private readonly ushort prvCodePage;
		internal byte[] Serialize()
		{
			using MemoryStream ms = new MemoryStream();
			using BinaryWriter bw = new BinaryWriter(ms,Encoding.UTF8);
			bw.Write(ServiceID.ToByteArray());
			// URL length is written as its character count, which matches the ASCII byte count
			// since ASCII uses one byte per character; lengths above 65535 would not fit the
			// ushort.
			bw.Write((ushort)Url!.Length);
			bw.Write(Encoding.ASCII.GetBytes(Url));
			bw.Write(prvCodePage);
			var d=Encoding.GetEncoding(prvCodePage).GetBytes(Description);
			bw.Write((ushort)d.Length);
			bw.Write(d);
			return ms.ToArray();
		}
		/// <summary>
		/// For example "Logger(68d4aa9d-cad6-4be9-8b00-8c0d2c4aec6b)".
		/// </summary>
		public override string ToString()
		{
			return $"{Description}({ServiceID})";
		}
	}
}
