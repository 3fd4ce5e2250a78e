using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The cache's alerts: which events raise one, and the e-mail they are sent by.
    /// </summary>
    [Serializable]
    public class AlertsNotifications
    {
        private EmailNotifications _eMailNotifications;
        private AlertsTypes _alertsTypes;

        [ConfigurationSection("email-notification")]
        public EmailNotifications EMailNotifications
        {
            get { return _eMailNotifications; }
            set { _eMailNotifications = value; }
        }

        [ConfigurationSection("alerts-types")]
        public AlertsTypes AlertsTypes
        {
            get { return _alertsTypes; }
            set { _alertsTypes = value; }
        }
    }
}
