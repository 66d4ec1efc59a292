/*
 * Saves a derived DataEntity's properties to a file and restores them, with the path and format
 * chosen from class attributes in the constructor. The constructor also scans property attributes
 * once: IgnoreSaving names are excluded from saving, and Default attributes are prepared and kept
 * by property name. SaveData writes the entries as UTF-16 key=value text, JSON, or encrypted JSON.
 * LoadData reverses the chosen format, drops keys that are not properties, and fills missing ones
 * from defaults or zero values. It then assigns everything through the indexer with IsLoading set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Minolin.Core;

public abstract class FileSettings : DataEntity
{

	#region Private Fields

	private string prvFile;
	/// <summary>
	/// Stays at the enum's default value when the class has no SerializationAttribute.
	/// </summary>
	private SerializationType prvSerializationType;
    private Dictionary<string, DefaultAttribute> prvDefaultValues;
	private List<string> prvIgnoredProperties;

	#endregion

	#region Constructors

    /// <summary>
    /// Writes one key=value pair per line with no line break after the last pair, so {a:1, b:2}
    /// becomes "a=1", a newline, then "b=2". Values are written with their ToString text.
    /// </summary>
    public static string Serialize(Dictionary<string, object> dic)
    {
        StringBuilder sb = new StringBuilder();
        if (dic.Count > 0)
        {
            var last = dic.Last().Key;
            foreach (var item in dic)
            {
                if (item.Key == last)
                    sb.Append(item.Key).Append("=").Append(item.Value);
                else
                    sb.Append(item.Key).Append("=").Append(item.Value).AppendLine();
            }
        }
        return sb.ToString();
    }

    public static Dictionary<string, object> Deserialize(string s)
    {
        using (StringReader sr = new StringReader(s))
        {
            var line = sr.ReadLine();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            while (line != null)
            {
                // Splits at the first '=' only, so "x=a=b" gives key x and value "a=b". Lines
                // without '=' are skipped, a repeated key throws from Add, and values stay
                // strings.
                var splits = line.Split('=', 2);
                if (splits.Length == 2)
                    dic.Add(splits[0], splits[1]);
                line = sr.ReadLine();
            }
            return dic;
        }
    }

    public FileSettings()
	{
		prvIgnoredProperties = new List<string>();
        prvDefaultValues = new Dictionary<string, DefaultAttribute>();
		foreach (var item in GetProperties().Values)
		{
			var attrs = item.GetCustomAttributes(true);
			if (attrs.Length > 0)
			{
				// IgnoreSaving takes precedence, so a property carrying both attributes gets no
				// prepared default.
				if (attrs.Any(n => n is IgnoreSavingAttribute))
					prvIgnoredProperties.Add(item.Name);
				else if (attrs.Any(n => n is DefaultAttribute))
				{
					var attr = (DefaultAttribute)attrs.First(n => n is DefaultAttribute);
					attr.Prepare(item.PropertyType);
                    prvDefaultValues.Add(item.Name, attr);
				}
			}
		}
		var current = GetType();
        var attrsClass = current.GetCustomAttributes(typeof(IniFileAttribute), true);
        string projectName;
        // The base name comes from IniFileAttribute or else the app's friendly name. By default
        // the path is base directory + name + ".ini", so "App" in "D:\Prog\" gives
        // "D:\Prog\App.ini". UserDependentAttribute builds the path instead when present.
        if (attrsClass.Length == 0)
			projectName = AppDomain.CurrentDomain.FriendlyName;
		else
			projectName = ((IniFileAttribute)attrsClass[0]).FileName;

		attrsClass = current.GetCustomAttributes(typeof(UserDependentAttribute), true);
		if (attrsClass.Length == 0)
			projectName = AppDomain.CurrentDomain.BaseDirectory + projectName + ".ini";
		else
			projectName = ((UserDependentAttribute)attrsClass[0]).GetFullPath(projectName);
		prvFile = projectName;

		attrsClass = current.GetCustomAttributes(typeof(SerializationAttribute), true);
		if (attrsClass.Length > 0)
			prvSerializationType = ((SerializationAttribute)attrsClass[0]).SerializationType;
	}

	#endregion

	#region Protected Properties

	/// <summary>
	/// True only while LoadData assigns values, so derived property code can tell loading apart
	/// from ordinary changes.
	/// </summary>
	protected bool IsLoading { get; private set; }

	#endregion

	#region Public Methods

	public virtual void SaveData()
	{
        // Creates the folder from everything before the last backslash. A path without a backslash
        // skips this step.
        if (prvFile.Contains('\\'))
        {
            Directory.CreateDirectory(prvFile.Substring(0, prvFile.LastIndexOf('\\')));
        }
		// FileMode.Create truncates any existing file.
		using (FileStream file = new FileStream(prvFile, FileMode.Create, FileAccess.Write, FileShare.None))
		{
			SaveData(file);
		}
	}

	public virtual void SaveData(Stream stream)
	{
        var saveTo = this.Where(n => !prvIgnoredProperties.Any(m => m == n)).ToDictionary(n => n, n => this[n]);
		switch (prvSerializationType)
		{
			case SerializationType.Text:
                // Encoding.Unicode (UTF-16) must match the decoding in LoadData(Stream).
                var txt = Encoding.Unicode.GetBytes(Serialize(saveTo));
                stream.Write(txt, 0, txt.Length);
				break;
			case SerializationType.Binary:
                // The Binary setting writes JSON through System.Text.Json.
                JsonSerializer.Serialize<Dictionary<string, object>>(stream, saveTo);
				break;
			case SerializationType.Encrypted:
                using (MemoryStream ms = new MemoryStream())
                {
                    JsonSerializer.Serialize(ms, saveTo);
                    byte[] key, IV;
                    var enc = Encryption.AES.Encrypt(ms.ToArray(), out key, out IV);
                    // The write order here must match the fixed 16- and 32-byte reads in
                    // LoadData(Stream), or loading breaks.
                    stream.Write(IV, 0, IV.Length);
                    stream.Write(key, 0, key.Length);
                    stream.Write(enc, 0, enc.Length);
                }
				break;
		}
	}

    /// <summary>
    /// Called for each default value applied during loading, before the value is assigned through
    /// the indexer.
    /// </summary>
    protected virtual void Initialize(string propertyName, object value)
    {
    }

	public virtual void LoadData()
	{
        // A missing file becomes LoadData(null), which applies only the Default attribute values.
        if (File.Exists(prvFile))
        {
            using (FileStream file = new FileStream(prvFile, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                LoadData(file);
            }
        }
        else
            LoadData(null);
	}

	public virtual void LoadData(Stream stream)
	{
        Dictionary<string, object> fileContents = null;
        if (stream != null)
        {
            switch (prvSerializationType)
            {
                case SerializationType.Text:
                    var txt = new byte[stream.Length];
                    stream.Read(txt, 0, txt.Length);
                    fileContents = Deserialize(Encoding.Unicode.GetString(txt));
                    break;
                case SerializationType.Binary:
                    // Values typed as object come back from System.Text.Json as JsonElement, not
                    // as the property types.
                    fileContents = JsonSerializer.Deserialize<Dictionary<string, object>>(stream);
                    break;
                case SerializationType.Encrypted:
                    var IV = new byte[16];
                    stream.Read(IV, 0, 16);
                    var key = new byte[32];
                    stream.Read(key, 0, 32);
                    // The first 48 bytes (16 + 32) are the header, so a 1,000-byte stream leaves
                    // 952 bytes to decrypt.
                    var enc = new byte[stream.Length - 48];
                    stream.Read(enc, 0, enc.Length);
                    fileContents = JsonSerializer.Deserialize<Dictionary<string, object>>(Encryption.AES.Decrypt(enc, key, IV));
                    break;
            }
        }
        // With no contents, only properties that have a Default attribute are assigned; all others
        // keep their current values.
        if (fileContents == null)
            fileContents = prvDefaultValues.ToDictionary(n => n.Key, m => 
                {
                    var v = m.Value.GetValue();
                    Initialize(m.Key, v);
                    return v;
                });
		else
		{
            var _properties = GetProperties();
            // Stale keys are collected with ToList first, so the dictionary is not modified while
            // it is being enumerated.
            var notExists = fileContents.Keys.Where(n => !_properties.ContainsKey(n)).ToList();
            foreach (var item in notExists)
            {
                fileContents.Remove(item);
            }
            // A missing property gets its Default value if it has one. Otherwise it gets a zero
            // value for value types and null for reference types, unless the property is ignored.
            foreach (var item in _properties.Values)
            {
                if (!fileContents.ContainsKey(item.Name))
                {
                    if (prvDefaultValues.ContainsKey(item.Name))
                    {
                        var attr = prvDefaultValues[item.Name]; 
                        var v =  attr.GetValue();
                        Initialize(item.Name, v);
                        fileContents.Add(item.Name, v);
                    }
                    else if (!prvIgnoredProperties.Any(n => n == item.Name))
                    {
                        object df = null;
                        if (item.PropertyType.IsValueType)
                            df = Activator.CreateInstance(item.PropertyType);
                        fileContents.Add(item.Name, df);
                    }
                }
            }
		}
        IsLoading = true;
        foreach (var key in fileContents.Keys)
        {
            this[key] = fileContents[key];
        }
        IsLoading = false;
	}

	#endregion

	#region Sealed Methods

	/// <summary>
	/// Sealed and throwing, so no derived settings class can create instances through
	/// DataEntity.CreateInstance.
	/// </summary>
	protected sealed override DataEntity CreateInstance()
	{
		throw new NotSupportedException();
	}

	#endregion

}
