using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ElreRia.Tests.Services
{
    /// <summary>
    /// Answers SOAP requests on a port of this machine (localhost) as the recorder's or the
    /// system-info service would, and keeps each request for the test to read. The reply's element
    /// is put in the namespace that the request's element has (.NET names it, Mono leaves it out).
    /// </summary>
    internal sealed class FakeSoapServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<string, (string Element, string Content)> _answer;
        private readonly List<string> _requests = new List<string>();

        /// <param name="answer">The element and the content of the reply to a request.</param>
        public FakeSoapServer(int port, Func<string, (string Element, string Content)> answer)
        {
            _answer = answer;
            _listener.Prefixes.Add("http://localhost:" + port + "/");
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public List<string> Requests
        {
            get { lock (_requests) return _requests.ToList(); }
        }

        /// <summary>
        /// Waits up to ten seconds for a request that holds all the given texts.
        /// </summary>
        public string WaitForRequest(params string[] texts)
        {
            for (var i = 0; i < 100; i++)
            {
                var request = Requests.FirstOrDefault(r => texts.All(r.Contains));
                if (request != null)
                    return request;
                Thread.Sleep(100);
            }
            return null;
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                string request;
                using (var reader = new StreamReader(context.Request.InputStream))
                    request = reader.ReadToEnd();
                lock (_requests)
                    _requests.Add(request);

                var answer = _answer(request);
                var ns = Regex.Match(request, "xmlns(?::\\w+)?=\"(urn:[^\"]+)\"").Groups[1].Value;
                var element = ns == "" ? answer.Element : "ns:" + answer.Element + " xmlns:ns=\"" + ns + "\"";
                var reply = Encoding.UTF8.GetBytes(
                    "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + element + ">" +
                    answer.Content + "</" + element.Split(' ')[0] + "></s:Body></s:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = reply.Length;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }
    }
}
