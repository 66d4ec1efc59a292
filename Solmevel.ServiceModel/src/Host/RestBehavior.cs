/*
 * Sets up a REST endpoint as JSON with wrapped bodies and adds CORS handling on top of the web
 * behaviour. The selector sends OPTIONS requests to the unhandled operation, whose invoker is
 * wrapped so that a preflight gets an empty 200. A message inspector asks the decide callback
 * about each request that has an Origin header. It hands its answer to the reply step through the
 * correlation state. The wrapping in ApplyDispatchBehavior relies on the base call having already
 * built the dispatch runtime.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace Solmevel.ServiceModel.Host
{
    /// <summary>
    /// The web behaviour of a REST endpoint: JSON with wrapped bodies unless an operation says
    /// otherwise, and CORS. A request with an Origin header is put to the decide callback; when
    /// allowed, the reply carries the CORS headers. A preflight (OPTIONS) request reaches no
    /// operation and is answered with 200 and an empty body.
    /// </summary>
    public class RestBehavior : WebHttpBehavior
    {
        /// <summary>
        /// Sent only on preflight replies, whatever method the real operation uses.
        /// </summary>
        const string AllowedMethods = "GET, POST, PUT, DELETE, OPTIONS";
        readonly Action<CorsRequestArgs> prvDecide;

        public RestBehavior(Action<CorsRequestArgs> decide)
        {
            prvDecide = decide;
            // Applies only to operations that set no body style or format of their own.
            DefaultBodyStyle = WebMessageBodyStyle.Wrapped;
            DefaultOutgoingResponseFormat = WebMessageFormat.Json;
        }

        public override void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // Must run first, so that the invoker wrapped below is the one the web behaviour
            // installed.
            base.ApplyDispatchBehavior(endpoint, endpointDispatcher);
            var unhandled = endpointDispatcher.DispatchRuntime.UnhandledDispatchOperation;
            // Wrapping rather than replacing keeps the web behaviour's own answers for requests
            // that match no operation and are not preflights.
            unhandled.Invoker = new PreflightInvoker(unhandled.Invoker);
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CorsInspector(prvDecide));
        }

        protected override WebHttpDispatchOperationSelector GetOperationSelector(ServiceEndpoint endpoint)
        {
            // The web behaviour uses this selector in place of its own.
            return new PreflightSelector(endpoint);
        }

        static bool IsPreflight(Message message)
        {
            object property;
            // A message without the HTTP request property counts as no preflight. The method match
            // ignores case, so "options" matches as well.
            return message != null && message.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property)
                && string.Equals(((HttpRequestMessageProperty)property).Method, "OPTIONS", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sends OPTIONS to the unhandled operation; other requests are selected as usual.
        /// </summary>
        class PreflightSelector : WebHttpDispatchOperationSelector
        {
            public PreflightSelector(ServiceEndpoint endpoint)
                : base(endpoint)
            {
            }

            protected override string SelectOperation(ref Message message, out bool uriMatched)
            {
                if (IsPreflight(message))
                {
                    // An empty operation name selects the unhandled operation, so OPTIONS never
                    // reaches a contract operation.
                    uriMatched = false;
                    return string.Empty;
                }
                return base.SelectOperation(ref message, out uriMatched);
            }
        }

        /// <summary>
        /// Answers a preflight with an empty 200; any other unhandled request goes to the web
        /// behaviour's own answer (not found, method not allowed).
        /// </summary>
        class PreflightInvoker : IOperationInvoker
        {
            readonly IOperationInvoker prvInner;

            public PreflightInvoker(IOperationInvoker inner)
            {
                prvInner = inner;
            }

            public bool IsSynchronous
            {
                get { return true; }
            }

            public object[] AllocateInputs()
            {
                // The unhandled operation takes the whole request message as its only input.
                return new object[1];
            }

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                // A null or non-message input is handed on as well.
                if (!IsPreflight(inputs[0] as Message))
                    return prvInner.Invoke(instance, inputs, out outputs);
                outputs = new object[0];
                // MessageVersion.None gives a bare HTTP reply with no envelope, and
                // SuppressEntityBody keeps its body empty.
                var reply = Message.CreateMessage(MessageVersion.None, (string)null);
                reply.Properties.Add(HttpResponseMessageProperty.Name, new HttpResponseMessageProperty { StatusCode = HttpStatusCode.OK, SuppressEntityBody = true });
                return reply;
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
            {
                // IsSynchronous is true, so the dispatcher calls only Invoke.
                throw new NotSupportedException();
            }

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The correlation state that AfterReceiveRequest returns and that BeforeSendReply receives
        /// for the same request.
        /// </summary>
        class Allowed
        {
            public string Origin;
            public bool IsPreflight;
            public string RequestHeaders;
        }

        class CorsInspector : IDispatchMessageInspector
        {
            readonly Action<CorsRequestArgs> prvDecide;

            public CorsInspector(Action<CorsRequestArgs> decide)
            {
                prvDecide = decide;
            }

            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                object property;
                if (!request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
                    return null;
                var http = (HttpRequestMessageProperty)property;
                var origin = http.Headers["Origin"];
                // A request without an Origin header never reaches decide and gets no CORS
                // headers.
                if (string.IsNullOrEmpty(origin))
                    return null;
                var args = new CorsRequestArgs(origin);
                // Preflights are also put to decide. If IsAllowed stays false, null is returned
                // and the reply is left untouched.
                prvDecide(args);
                if (!args.IsAllowed)
                    return null;
                return new Allowed { Origin = origin, IsPreflight = IsPreflight(request), RequestHeaders = http.Headers["Access-Control-Request-Headers"] };
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                var allowed = correlationState as Allowed;
                if (allowed == null || reply == null)
                    return;
                object property;
                HttpResponseMessageProperty http;
                // An existing response property is reused, so a status set earlier, such as the
                // preflight's 200 with no body, is kept.
                if (reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out property))
                    http = (HttpResponseMessageProperty)property;
                else
                    reply.Properties.Add(HttpResponseMessageProperty.Name, http = new HttpResponseMessageProperty());
                http.Headers["Access-Control-Allow-Origin"] = allowed.Origin;
                if (allowed.IsPreflight)
                {
                    http.Headers["Access-Control-Allow-Methods"] = AllowedMethods;
                    // Echoes the headers the browser asked for, so "Content-Type, X-Token" comes
                    // back unchanged. If the request named none, Content-Type is allowed.
                    http.Headers["Access-Control-Allow-Headers"] = allowed.RequestHeaders ?? "Content-Type";
                }
            }
        }
    }
}
