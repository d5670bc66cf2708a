/*
 * Builds the WCF pieces the AT service wrappers share. CreateBinding derives the security mode
 * from the address scheme. AddCredentials attaches one CredentialsBehavior, which registers itself
 * as the endpoint's message inspector. On each request the inspector may log the message, then
 * appends a UsernameTokenHeader, and hands the log file name to the reply step as correlation
 * state so the reply is saved under the same prefix. Close ends a client and falls back to Abort
 * when it cannot close normally.
 */
namespace EvneZo.AT.Client
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Security.Cryptography;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.Xml;

    /// <summary>
    /// What the four AT wrappers share: the SOAP 1.1 binding, the WS-Security UsernameToken that
    /// carries the user's credentials on every request, the optional log of the exchange, and the
    /// closing of the channel.
    /// </summary>
    internal static class ATConnection
    {
        internal static Binding CreateBinding(Uri address)
        {
            // Only the scheme decides the mode: https gets transport security, and http or any
            // other scheme gets none. MaxReceivedMessageSize is raised from the binding's default
            // so large replies are not refused.
            return new BasicHttpBinding(address.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue
            };
        }

        /// <summary>
        /// Adds the credentials to every request of the endpoint. With a log name, each request
        /// (written before the credentials are added) and each reply are saved in ATSettings.LogFolder.
        /// </summary>
        internal static void AddCredentials(ServiceEndpoint endpoint, string userId, string password, string logName)
        {
            endpoint.EndpointBehaviors.Add(new CredentialsBehavior(userId, password, logName));
        }

        /// <summary>
        /// Close throws on a faulted channel (after a failed call), so that one is aborted instead;
        /// disposing a wrapper never hides the caller's own exception.
        /// </summary>
        internal static void Close(ICommunicationObject client)
        {
            if (client.State == CommunicationState.Faulted)
            {
                client.Abort();
                return;
            }

            // An open channel can still fail to close, through a communication error or a timeout.
            // Both end in Abort, and any other exception type reaches the caller.
            try
            {
                client.Close();
            }
            catch (CommunicationException)
            {
                client.Abort();
            }
            catch (TimeoutException)
            {
                client.Abort();
            }
        }

        /// <summary>
        /// One instance serves every call on the endpoint and holds only readonly values. The
        /// per-call file name travels through the correlation state, not a field.
        /// </summary>
        private sealed class CredentialsBehavior : IEndpointBehavior, IClientMessageInspector
        {
            private readonly string userId;
            private readonly string password;
            private readonly string logName;

            public CredentialsBehavior(string userId, string password, string logName)
            {
                this.userId = userId;
                this.password = password;
                this.logName = logName;
            }

            /// <summary>
            /// Adding itself to ClientMessageInspectors is what makes BeforeSendRequest and
            /// AfterReceiveReply run. The other behavior methods have nothing to do.
            /// </summary>
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) => clientRuntime.ClientMessageInspectors.Add(this);

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

            public void Validate(ServiceEndpoint endpoint) { }

            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                string fileName = null;

                if (this.logName != null)
                {
                    // The prefix is the local time down to milliseconds, then the log name, so the
                    // request and reply of one call share it and the files sort by time.
                    fileName = string.Format(CultureInfo.InvariantCulture, "{0:yyyyMMdd_HHmmss_fff}_{1}", DateTime.Now, this.logName);
                    // Logging happens before the header is added, so the saved request holds no
                    // password. The request is replaced because Log consumes the original message.
                    request = Log(request, fileName + "_request.xml");
                }

                request.Headers.Add(new UsernameTokenHeader(this.userId, this.password));
                // Null when logging is off, which makes AfterReceiveReply skip the reply.
                return fileName;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState)
            {
                if (correlationState is string fileName)
                {
                    reply = Log(reply, fileName + "_response.xml");
                }
            }

            private static Message Log(Message message, string fileName)
            {
                // A Message can be read only once, so it is buffered. One copy goes to the file
                // and a fresh one is returned to continue through the channel.
                MessageBuffer buffer = message.CreateBufferedCopy(int.MaxValue);
                // LogFolder is read for each message, so a change at run time applies from the
                // next call. The folder is created when it is missing.
                Directory.CreateDirectory(ATSettings.LogFolder);

                using (XmlWriter writer = XmlWriter.Create(Path.Combine(ATSettings.LogFolder, fileName), new XmlWriterSettings { Indent = true }))
                {
                    buffer.CreateMessage().WriteMessage(writer);
                }

                return buffer.CreateMessage();
            }
        }

        /// <summary>
        /// wsse:Security with a UsernameToken (password as text, a random nonce and the creation
        /// time), as in the OASIS UsernameToken profile. The channel itself is protected by HTTPS.
        /// </summary>
        private sealed class UsernameTokenHeader : MessageHeader
        {
            private const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
            private const string Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
            private const string PasswordText = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";
            private const string Base64Binary = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";

            private readonly string userId;
            private readonly string password;

            public UsernameTokenHeader(string userId, string password)
            {
                this.userId = userId;
                this.password = password;
            }

            public override string Name => "Security";

            public override string Namespace => Wsse;

            protected override void OnWriteStartHeader(XmlDictionaryWriter writer, MessageVersion messageVersion)
            {
                writer.WriteStartElement("wsse", this.Name, this.Namespace);
                // Writing the element by hand fixes the wsse prefix, and WriteHeaderAttributes
                // still adds the base class's header attributes.
                this.WriteHeaderAttributes(writer, messageVersion);
            }

            protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
            {
                writer.WriteStartElement("wsse", "UsernameToken", Wsse);
                writer.WriteElementString("wsse", "Username", Wsse, this.userId);
                writer.WriteStartElement("wsse", "Password", Wsse);
                writer.WriteAttributeString("Type", PasswordText);
                writer.WriteString(this.password);
                writer.WriteEndElement();
                writer.WriteStartElement("wsse", "Nonce", Wsse);
                writer.WriteAttributeString("EncodingType", Base64Binary);
                // The nonce is 16 random bytes, which makes 24 Base64 characters. Like Created, it
                // is made anew each time the header is written, so each request carries its own.
                writer.WriteString(Convert.ToBase64String(RandomNumberGenerator.GetBytes(16)));
                writer.WriteEndElement();
                // Created is UTC with milliseconds and a literal Z. It is written with the
                // invariant culture, so the machine settings cannot change the digits or
                // separators.
                writer.WriteElementString("wsu", "Created", Wsu, DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
        }
    }
}
