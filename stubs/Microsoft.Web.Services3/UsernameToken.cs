// STAND-IN for Web Services Enhancements 3.0 (Microsoft.Web.Services3): the username token of the
// OASIS WS-Security UsernameToken Profile 1.0, written from that profile.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Microsoft.Web.Services3.Security.Tokens
{
    public enum PasswordOption
    {
        SendHashed,
    }

    public abstract class SecurityToken
    {
    }

    public class UsernameToken : SecurityToken
    {
        internal const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        internal const string WsuNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private const string ProfileNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0";

        private readonly string username;
        private readonly string password;

        /// <summary>
        /// The passwordOption argument is not read, so the digest below is always sent; this enum
        /// also has only SendHashed, whereas WSE offers SendPlainText and SendNone as well and
        /// sends the password as the option asks.
        /// </summary>
        public UsernameToken(string username, string password, PasswordOption passwordOption)
        {
            this.username = username;
            this.password = password;
        }

        /// <summary>
        /// The token element. A hashed password is Base64(SHA-1(nonce + created + password)),
        /// sent with its nonce and creation time.
        /// </summary>
        internal XmlElement GetXml(XmlDocument document)
        {
            XmlElement token = document.CreateElement("wsse", "UsernameToken", WsseNamespace);
            token.SetAttribute("Id", WsuNamespace, "SecurityToken-" + Guid.NewGuid().ToString("D"));
            Append(token, "wsse", "Username", WsseNamespace, username);

            byte[] nonce = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                random.GetBytes(nonce);
            string created = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

            XmlElement passwordElement;
            byte[] createdBytes = Encoding.UTF8.GetBytes(created);
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password ?? "");
            byte[] input = new byte[nonce.Length + createdBytes.Length + passwordBytes.Length];
            nonce.CopyTo(input, 0);
            createdBytes.CopyTo(input, nonce.Length);
            passwordBytes.CopyTo(input, nonce.Length + createdBytes.Length);
            using (SHA1 sha1 = SHA1.Create())
                passwordElement = Append(token, "wsse", "Password", WsseNamespace, Convert.ToBase64String(sha1.ComputeHash(input)));
            passwordElement.SetAttribute("Type", ProfileNamespace + "#PasswordDigest");
            XmlElement nonceElement = Append(token, "wsse", "Nonce", WsseNamespace, Convert.ToBase64String(nonce));
            nonceElement.SetAttribute("EncodingType", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary");
            Append(token, "wsu", "Created", WsuNamespace, created);
            return token;
        }

        private static XmlElement Append(XmlElement parent, string prefix, string name, string ns, string text)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(prefix, name, ns);
            element.InnerText = text ?? "";
            parent.AppendChild(element);
            return element;
        }
    }
}
