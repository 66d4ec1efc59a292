/*
 * Declares attributes that describe a service: assembly-level dependency IDs and a base URL name,
 * a controller name on classes, an HTTP verb with route name and content type on methods, and
 * header bindings on parameters. Name-bearing attributes refuse names containing '/'. The verb
 * attributes all funnel into WebApiAttribute, whose GetKey turns verb and name into a lowercase
 * lookup string.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;

namespace Minolin.MicroService.ServiceModel
{
	/// <summary>
	/// Several dependencies may be declared on one assembly. Each string must parse as a Guid, or
	/// Guid.Parse throws when the attribute is instantiated.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
	public class ServiceDependencyAttribute : Attribute
	{
		public ServiceDependencyAttribute(string serviceID)
		{
			this.ServiceID = Guid.Parse(serviceID);
		}

		public Guid ServiceID { get; }

	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
	public class BaseURLAttribute : Attribute
	{
		public BaseURLAttribute(string name)
		{
			// Null or empty throws ArgumentNullException. The next check then catches
			// whitespace-only names such as "  " and any name with a slash, such as "v1/api".
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			if (string.IsNullOrWhiteSpace(name) || name.Contains('/'))
			{
				throw new ArgumentException("Argument must not be white-space or null or contains '/' character", nameof(name));
			}

			this.Name = name;
		}

		public string Name { get; }

	}

	#region Controller

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class ControllerAttribute : Attribute
	{
		public ControllerAttribute(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			if (string.IsNullOrWhiteSpace(name) || name.Contains('/'))
			{
				throw new ArgumentException("Argument must not be white-space or null or contains '/' character",
					nameof(name));
			}

			this.Name = name;
		}

		public string Name { get; }

	}

	#endregion

	#region Web API attributes (GET, POST, PUT, PATCH, DELETE)

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public class WebApiAttribute : Attribute
	{
		public WebApiAttribute(string name, HttpMethod method, string contentType, bool wrapInBody = false)
			: this(name, method.ToString(), contentType, wrapInBody)
		{
		}

		public WebApiAttribute(string name, string method, string contentType, bool wrapInBody = false)
		{
			// Unlike the controller and base URL attributes, a null or empty name is allowed here.
			// It is rejected only when it is whitespace-only or contains '/'.
			if(!string.IsNullOrEmpty(name) && (string.IsNullOrWhiteSpace(name) || name.Contains('/')))
			{
				throw new ArgumentException("Argument must not be white-space or null or contains '/' character",
					nameof(name));
			}

			// The HttpMethod overload passes HttpMethod.ToString(), which gives the verb in upper
			// case, such as "GET".
			if (string.IsNullOrEmpty(method) || string.IsNullOrWhiteSpace(method))
			{
				throw new ArgumentException("Argument must not be white-space or null", nameof(name));
			}

			this.Name = name;
			this.Method = method;
			this.ContentType = contentType;
			this.WrapInBody = wrapInBody;
		}

		public string Name { get; }

		public string Method { get; }

		public string ContentType { get; }

		/// <summary>
		/// Settable, so it can also be given as a named argument on the attribute.
		/// </summary>
		public bool WrapInBody { get; set; }

		/// <summary>
		/// Both parts are lowercased with the given culture. A null Name gives "M-" plus the verb,
		/// so [HttpGet] yields "M-get". Name "Orders" with POST yields "post-orders", and an empty
		/// Name yields "post-".
		/// </summary>
		internal string GetKey(System.Globalization.CultureInfo culture)
		{
			return Name == null ? $"M-{Method.ToLower(culture)}" : $"{Method.ToLower(culture)}-{Name.ToLower(culture)}";
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public class HttpGetAttribute : WebApiAttribute
	{
		/// <summary>
		/// Plain [HttpGet] binds to this constructor rather than the one whose parameters all have
		/// defaults. It therefore leaves Name null and gets the "M-get" key.
		/// </summary>
		public HttpGetAttribute() : base(null, HttpMethod.Get, "application/json", false)
		{ }

		/// <summary>
		/// Given only the content type ([HttpGet(produces: ...)]), the method's own name routes it.
		/// </summary>
		public HttpGetAttribute([CallerMemberName] string name = null, string produces = "application/json", bool wrapInBody = false)
			: base(name, HttpMethod.Get, produces, wrapInBody)
		{

		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public class HttpPostAttribute : WebApiAttribute
	{
		public HttpPostAttribute() : base(null, HttpMethod.Post, "application/json", false)
		{ }

		/// <summary>
		/// Here the name is required, so only the parameterless constructor produces a null Name.
		/// PUT, PATCH and DELETE follow the same pattern.
		/// </summary>
		public HttpPostAttribute(string name, string contentType = "application/json", bool wrapInBody = false)
			: base(name, HttpMethod.Post, contentType, wrapInBody)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public class HttpPutAttribute : WebApiAttribute
	{
		public HttpPutAttribute() : base(null, HttpMethod.Put, "application/json", false)
		{ }

		public HttpPutAttribute(string name, string contentType = "application/json", bool wrapInBody = false)
			: base(name, HttpMethod.Put, contentType, wrapInBody)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public class HttpPatchAttribute : WebApiAttribute
	{
		public HttpPatchAttribute() : base(null, HttpMethod.Patch, "application/json", false)
		{ }

		public HttpPatchAttribute(string name, string contentType = "application/json", bool wrapInBody = false)
			: base(name, HttpMethod.Patch, contentType, wrapInBody)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public class HttpDeleteAttribute : WebApiAttribute
	{
		public HttpDeleteAttribute() : base(null, HttpMethod.Delete, "application/json", false)
		{ }

		public HttpDeleteAttribute(string name, string contentType = "application/json", bool wrapInBody = false)
			: base(name, HttpMethod.Delete, contentType, wrapInBody)
		{
		}
	}

	/// <summary>
	/// Several header attributes may be placed on one parameter.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = true, Inherited = false)]
	public class HeaderAttribute : Attribute
	{
	
		/// <summary>
		/// Without a name the header is the one named like the parameter.
		/// </summary>
		public HeaderAttribute()
		{
		}

		public HeaderAttribute(string name)
		{
			this.Name = name;
		}

		public string Name { get; }

	}

	#endregion

}
