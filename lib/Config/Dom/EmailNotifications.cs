/*
 * Holds the mail settings that alerts are sent with: an enable switch, the sender address, the
 * SMTP server with its port and SSL switch, whether to log in, the account name and password, and
 * the recipient list. Every member is a plain get/set property over a private field, tagged with
 * its configuration name. The class only carries these values and sends nothing itself.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The e-mail the cache's alerts are sent by: the SMTP server, the sender, its account and
    /// the recipients.
    /// </summary>
    [Serializable]
    public class EmailNotifications
    {
        private bool _emailNotificationEnabled;
        private string _sender;
        private string _smtpServer;
        /// <summary>
        /// A new instance has port zero, SSL and authentication off, and null strings and
        /// recipients. No usual SMTP port is filled in, so the port must be set explicitly.
        /// </summary>
        private int _smtpPort;
        private bool _ssl;
        private bool _authentication;
        private string _login;
        private string _password;
        private NotificationRecipient[] _recipients;

        [ConfigurationAttribute("email-notification-enabled")]
        public bool EmailNotificationEnabled
        {
            get { return _emailNotificationEnabled; }
            set { _emailNotificationEnabled = value; }
        }

        [ConfigurationAttribute("sender")]
        public string Sender
        {
            get { return _sender; }
            set { _sender = value; }
        }

        [ConfigurationAttribute("smtp-server")]
        public string SmtpServer
        {
            get { return _smtpServer; }
            set { _smtpServer = value; }
        }

        [ConfigurationAttribute("smtp-port")]
        public int SmtpPort
        {
            get { return _smtpPort; }
            set { _smtpPort = value; }
        }

        [ConfigurationAttribute("ssl")]
        public bool SSL
        {
            get { return _ssl; }
            set { _ssl = value; }
        }

        /// <summary>Whether the SMTP server wants the login and password.</summary>
        [ConfigurationAttribute("authentication")]
        public bool Authentication
        {
            get { return _authentication; }
            set { _authentication = value; }
        }

        /// <summary>
        /// Login and Password are kept even when Authentication is false; the flag neither clears
        /// nor checks them.
        /// </summary>
        [ConfigurationAttribute("sender-login")]
        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        /// <summary>The password, encrypted and in Base64.</summary>
        [ConfigurationAttribute("sender-password")]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        [ConfigurationSection("recipient")]
        public NotificationRecipient[] Recipients
        {
            get { return _recipients; }
            set { _recipients = value; }
        }
    }
}
