// Stand-in for System.Web.Http.Cors (Microsoft.AspNet.WebApi.Cors is not served by the package registry):
// a message handler that answers preflight OPTIONS and adds the Access-Control-Allow-* headers for allowed origins.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace System.Web.Http.Cors
{
    public class EnableCorsAttribute : Attribute
    {
        public EnableCorsAttribute(string origins, string headers, string methods)
        {
            Origins = origins.Split(',').Select(o => o.Trim().TrimEnd('/')).ToArray();
            Headers = headers;
            Methods = methods;
        }

        public string[] Origins { get; private set; }
        public string Headers { get; private set; }
        public string Methods { get; private set; }

        public bool Allows(string origin)
        {
            return Origins.Contains("*") || Origins.Contains(origin.TrimEnd('/'), StringComparer.OrdinalIgnoreCase);
        }
    }

    public static class CorsHttpConfigurationExtensions
    {
        public static void EnableCors(this HttpConfiguration config, EnableCorsAttribute policy)
        {
            config.MessageHandlers.Add(new CorsMessageHandler(policy));
        }
    }

    public class CorsMessageHandler : DelegatingHandler
    {
        private readonly EnableCorsAttribute policy;

        public CorsMessageHandler(EnableCorsAttribute policy)
        {
            this.policy = policy;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var origin = request.Headers.Contains("Origin") ? request.Headers.GetValues("Origin").First() : null;
            if (origin == null || !policy.Allows(origin))
            {
                return await base.SendAsync(request, cancellationToken);
            }
            // Here preflights get 200 without the requested method or headers being checked; the
            // Web API CORS engine validates them against the policy and rejects a preflight that
            // fails.
            var preflight = request.Method == HttpMethod.Options && request.Headers.Contains("Access-Control-Request-Method");
            var response = preflight ? new HttpResponseMessage(HttpStatusCode.OK) : await base.SendAsync(request, cancellationToken);
            response.Headers.Add("Access-Control-Allow-Origin", origin);
            if (preflight)
            {
                response.Headers.Add("Access-Control-Allow-Methods", policy.Methods);
                response.Headers.Add("Access-Control-Allow-Headers", policy.Headers == "*" && request.Headers.Contains("Access-Control-Request-Headers")
                    ? string.Join(",", request.Headers.GetValues("Access-Control-Request-Headers")) : policy.Headers);
            }
            return response;
        }
    }
}
