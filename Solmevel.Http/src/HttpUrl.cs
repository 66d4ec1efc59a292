using System;
using System.Text.RegularExpressions;
using Solmevel.Http;

namespace Solmevel.Http {
    /// <summary>
    /// a http url representation to register for a http listener
    /// </summary>
    public class HttpUrl {
        /// <summary>
        /// relative Uri must start with '/' indication root and end with '/'
        /// BODY: EBNF: "/" (CommonRegex.PathSegment "/")
        /// the passing of a null value allowed and will be handled as root "/"
        /// </summary>
        /// <param name="relativeUri">relative path</param>
        /// <returns>according result</returns>
        private static string CheckUri(string relativeUri) {
            // Null or empty input becomes the root "/", so every stored path starts and ends with
            // a slash.
            if (string.IsNullOrEmpty(relativeUri)) {
                relativeUri = "/";
            } else {
                if (relativeUri[0] != '/') {
                    relativeUri = "/" + relativeUri;
                }
            }
            // This runs after the leading slash is ensured, so the string is never empty here. For
            // example "api" becomes "/api/".
            if (relativeUri[relativeUri.Length - 1] != '/') {
                relativeUri += "/";
            }
            return relativeUri;
        }
        /// <summary>
        /// checks out the host name according to some indications
        /// * a host name can not contain ascii char sequence '--'
        /// * a host name consits of alpha number chars [A-Za-z0-9] or '-' and every label seperated by a dot '.'
        /// a label can not start or end with an estantion char
        /// </summary>
        /// <param name="host">host name</param>
        /// <returns>according result</returns>
        private static bool CheckHostName(string host) {
            // The "--" test is separate from the regex, so a name like "a--b" fails even if the
            // pattern alone would accept it.
            return host.IndexOf("--") == -1 && HostRegex.IsMatch(host);
        }

        private static readonly Regex HostRegex = new Regex("^" + CommonRegex.QualifiedInternetDomainName + "$");

        /// <summary>
        /// HttpAdr Parser from string
        /// Format: Protocol "://"(strong wild card//explicit host//wild card) ":" port "/" root
        /// </summary>
        /// <param name="url">http url</param>
        /// <returns>HTTP Adr class</returns>
        public static HttpUrl Parse(string url) {
            bool isSecure;
            if (url.IndexOf("http://") == 0) {
                isSecure = false;
                url = url.Substring(7);
            } else if (url.IndexOf("https://") == 0) {
                isSecure = true;
                url = url.Substring(8);
            } else {
                throw new FormatException();
            }
            string host;
            ushort port;
            HttpUrlType type;
            string relUri;
            // A bracketed IPv6 host is kept whole up to its ']'; the remaining text is split on
            // every ':', so only a single-colon host:port form parses.
            int hostEnd = url.Length > 0 && url[0] == '[' ? url.IndexOf(']') + 1 : 0;
            string[] spEurl = url.Substring(hostEnd).Split(new[] { ':' });
            host = url.Substring(0, hostEnd) + spEurl[0];

            if (host == "+") {
                type = HttpUrlType.StrongWildCard;
            } else if (host == "*") {
                type = HttpUrlType.WeakWildCard;
            } else if (IPv4.TryParse(host) || (host[0] == '[' && host[host.Length - 1] == ']' && IPv6.TryParse(host.Substring(1, host.Length - 2)))) {
                type = HttpUrlType.Ip;
            } else if (CheckHostName(host)) {
                type = HttpUrlType.Explicit;
            } else {
                throw new FormatException();
            }


            // spEurl[1] is missing when there is no colon, which throws IndexOutOfRange. Text
            // after the first slash becomes the path.
            int slashpos = spEurl[1].IndexOf('/');
            // A trailing lone slash, as in "8080/", is treated the same as having no path.
            if (slashpos == -1 || slashpos == spEurl[1].Length - 1) {

                // The empty path is kept as is rather than normalized, and ToString prints "/" for
                // it.
                relUri = "";
                if (slashpos == spEurl[1].Length - 1) {
                    spEurl[1] = spEurl[1].Substring(0, spEurl[1].Length - 1);
                }
                // ushort.TryParse rejects an empty port, a negative port and any value above
                // 65535.
                if (!ushort.TryParse(spEurl[1], out port)) {
                    throw new FormatException();
                }
            } else {
                if (!ushort.TryParse(spEurl[1].Substring(0, slashpos), out port)) {
                    throw new FormatException();
                }
                // A path such as "8080/a/b" gives "/a/b/" after CheckUri.
                relUri = spEurl[1].Substring(slashpos + 1);
                relUri = CheckUri(relUri);
            }
            return new HttpUrl(host, isSecure, port, relUri, type);
        }

        /// <summary>
        /// internal constructor
        /// </summary>
        /// <param name="host">host name</param>
        /// <param name="isSecure">secured connection</param>
        /// <param name="port">port</param>
        /// <param name="relativeUri">root path</param>
        /// <param name="type">URL type</param>
        private HttpUrl(string host, bool isSecure, ushort port, string relativeUri, HttpUrlType type) {
            Type = type;
            Host = host;
            IsSecure = isSecure;
            Port = port;
            RelativeUri = relativeUri;
        }
        /// <summary>
        /// HttpAdr constructor (wild card)
        /// </summary>
        /// <param name="strong">strong wild card</param>
        /// <param name="port">port</param>
        /// <param name="relativeUri">relative Uri Root</param>
        /// <returns>created instance</returns>
        public HttpUrl(bool strong, ushort port, string relativeUri) {

            // IsSecure is left false here and can only be set afterwards through its setter.
            Type = strong ? HttpUrlType.StrongWildCard : HttpUrlType.WeakWildCard;
            Host = strong ? "+" : "*";
            Port = port;
            RelativeUri = CheckUri(relativeUri);
        }
        /// <summary>
        /// HttpAdr constructor (host name)
        /// </summary>
        /// <param name="hostName">of the server</param>
        /// <param name="port">port</param>
        /// <param name="relativeUri">relative Uri Root</param>
        /// <returns>created instance</returns>
        public HttpUrl(string hostName, ushort port, string relativeUri) {
            // This applies the same host rules as Parse, so a name accepted here also parses back
            // from ToString.
            if (!CheckHostName(hostName)) {
                throw new FormatException();
            }
            Type = HttpUrlType.Explicit;
            Host = hostName;
            Port = port;
            RelativeUri = CheckUri(relativeUri);
        }
        /// <summary>
        /// HttpAdr constructor (specific ip[v6])
        /// </summary>
        /// <param name="ip">Ipv6</param>
        /// <param name="port">port</param>
        /// <param name="relativeUri">relative Uri Root</param>
        /// <returns>created instance</returns>
        public HttpUrl(IPv6 ip, ushort port, string relativeUri) {
            Type = HttpUrlType.Ip;
            // Brackets are added so the printed form keeps the address apart from the ":port"
            // suffix.
            Host = "[" + ip.ToString() + "]";
            Port = port;
            RelativeUri = CheckUri(relativeUri);
        }
        /// <summary>
        /// HttpAdr constructor  (specific ipv4)
        /// </summary>
        /// <param name="ip">Ipv4</param>
        /// <param name="port">port</param>
        /// <param name="relativeUri">relative Uri Root</param>
        /// <returns>created instance</returns>
        public HttpUrl(IPv4 ip, ushort port, string relativeUri) {
            Type = HttpUrlType.Ip;
            Host = ip.ToString();
            Port = port;
            RelativeUri = CheckUri(relativeUri);
        }

        /// <returns>host name</returns>
        public string Host { get; }

        /// <returns>true if https (secured), false http</returns>
        public bool IsSecure { get; set; }

        /// <returns>if specified relative uri</returns>
        public string RelativeUri { get; }

        /// <returns>port</returns>
        public ushort Port { get; set; }

        /// <returns>host url type</returns>
        public HttpUrlType Type { get; }

        /// <returns>url as string</returns>
        override public string ToString() {
            return string.Format("http{0}://{1}:{2}{3}", IsSecure ? "s" : "", Host, Port, string.IsNullOrEmpty(RelativeUri) ? "/" : RelativeUri);
        }

    }
}
