// STAND-IN for Web Services Enhancements 3.0 (Microsoft.Web.Services3): the client protocol that
// the generated proxies derive from. It applies the policy set in code to every request: the SOAP
// envelope that the base class writes is held back, the policy's assertions add their part to a
// WS-Security header, and then the envelope is sent.
using System;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        private SecurityToken clientToken;
        private Policy policy;

        public void SetClientCredential<TSecurityToken>(TSecurityToken token) where TSecurityToken : SecurityToken
        {
            clientToken = token;
        }

        public void SetPolicy(Policy policy)
        {
            this.policy = policy;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest request = base.GetWebRequest(uri);
            if (policy == null || policy.Assertions.Count == 0)
                return request;
            return new SecuredRequest(request, this);
        }

        /// <summary>
        /// Puts a wsse:Security header with what each assertion adds into the envelope's header.
        /// </summary>
        internal byte[] Secure(byte[] message)
        {
            XmlDocument envelope = new XmlDocument();
            envelope.PreserveWhitespace = true;
            envelope.Load(new MemoryStream(message));
            XmlElement root = envelope.DocumentElement;
            XmlElement header = null;
            foreach (XmlNode child in root.ChildNodes)
                if (child is XmlElement && child.LocalName == "Header" && child.NamespaceURI == root.NamespaceURI)
                    header = (XmlElement)child;
            if (header == null)
            {
                header = envelope.CreateElement(root.Prefix, "Header", root.NamespaceURI);
                root.PrependChild(header);
            }
            // The header gets only what the assertions append: this stub writes no wsu:Timestamp
            // and no WS-Addressing headers, both of which WSE adds to outgoing messages.
            XmlElement security = envelope.CreateElement("wsse", "Security", UsernameToken.WsseNamespace);
            security.SetAttribute("mustUnderstand", root.NamespaceURI, "1");
            foreach (PolicyAssertion assertion in policy.Assertions)
                assertion.Secure(security, clientToken);
            header.PrependChild(security);

            MemoryStream output = new MemoryStream();
            envelope.Save(output);
            return output.ToArray();
        }

        /// <summary>
        /// The request that the base class writes its envelope into: it keeps the envelope until
        /// the stream is closed, then sends it secured through the real request.
        /// </summary>
        private class SecuredRequest : WebRequest
        {
            private readonly WebRequest inner;
            private readonly WebServicesClientProtocol protocol;

            public SecuredRequest(WebRequest inner, WebServicesClientProtocol protocol)
            {
                this.inner = inner;
                this.protocol = protocol;
            }

            public override string Method { get { return inner.Method; } set { inner.Method = value; } }
            public override string ContentType { get { return inner.ContentType; } set { inner.ContentType = value; } }
            public override WebHeaderCollection Headers { get { return inner.Headers; } set { inner.Headers = value; } }
            public override long ContentLength { get { return inner.ContentLength; } set { } }
            public override Uri RequestUri { get { return inner.RequestUri; } }
            public override int Timeout { get { return inner.Timeout; } set { inner.Timeout = value; } }
            public override ICredentials Credentials { get { return inner.Credentials; } set { inner.Credentials = value; } }
            public override bool PreAuthenticate { get { return inner.PreAuthenticate; } set { inner.PreAuthenticate = value; } }
            public override IWebProxy Proxy { get { return inner.Proxy; } set { inner.Proxy = value; } }
            public override string ConnectionGroupName { get { return inner.ConnectionGroupName; } set { inner.ConnectionGroupName = value; } }
            public override bool UseDefaultCredentials { get { return inner.UseDefaultCredentials; } set { inner.UseDefaultCredentials = value; } }

            public override Stream GetRequestStream()
            {
                return new EnvelopeStream(this);
            }

            public override IAsyncResult BeginGetRequestStream(AsyncCallback callback, object state)
            {
                Func<Stream> get = GetRequestStream;
                return get.BeginInvoke(callback, state);
            }

            public override Stream EndGetRequestStream(IAsyncResult asyncResult)
            {
                return ((Func<Stream>)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
            }

            /// <summary>
            /// The reply comes back as the server sent it. Unlike WSE, whose pipeline also applies
            /// the policy to responses, this stub does not read or check any security header in the
            /// reply.
            /// </summary>
            public override WebResponse GetResponse()
            {
                return inner.GetResponse();
            }

            public override IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
            {
                return inner.BeginGetResponse(callback, state);
            }

            public override WebResponse EndGetResponse(IAsyncResult asyncResult)
            {
                return inner.EndGetResponse(asyncResult);
            }

            public override void Abort()
            {
                inner.Abort();
            }

            internal void Send(byte[] envelope)
            {
                byte[] secured = protocol.Secure(envelope);
                inner.ContentLength = secured.Length;
                using (Stream stream = inner.GetRequestStream())
                    stream.Write(secured, 0, secured.Length);
            }
        }

        private class EnvelopeStream : MemoryStream
        {
            private readonly SecuredRequest request;
            private bool sent;

            public EnvelopeStream(SecuredRequest request)
            {
                this.request = request;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && !sent)
                {
                    sent = true;
                    request.Send(ToArray());
                }
                base.Dispose(disposing);
            }
        }
    }
}
