// STAND-IN for Web Services Enhancements 3.0 (Microsoft.Web.Services3), outside code that no
// registry serves: the policy types that the program's proxies set up in code. Only the members
// the program calls exist.
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3.Design
{
    /// <summary>
    /// A set of assertions; each secures every request message of the proxy it is set on.
    /// </summary>
    public class Policy
    {
        private readonly Collection<PolicyAssertion> assertions = new Collection<PolicyAssertion>();

        public Collection<PolicyAssertion> Assertions
        {
            get { return assertions; }
        }
    }

    public abstract class PolicyAssertion
    {
        /// <summary>
        /// Adds what the assertion asks for to the envelope's security header.
        /// </summary>
        internal abstract void Secure(XmlElement security, SecurityToken clientToken);
    }

    /// <summary>
    /// The client's username token goes into the WS-Security header; the transport (HTTPS)
    /// protects the message.
    /// </summary>
    public class UsernameOverTransportAssertion : PolicyAssertion
    {
        internal override void Secure(XmlElement security, SecurityToken clientToken)
        {
            UsernameToken token = clientToken as UsernameToken;
            if (token != null)
                security.AppendChild(token.GetXml(security.OwnerDocument));
        }
    }
}
