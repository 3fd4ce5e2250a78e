/*
 * Holds one on/off switch for each cache event that can raise an alert, from the cache starting
 * and stopping and nodes joining or leaving, to state transfer and several kinds of error and
 * information. Each switch is a private bool behind a plain get/set property tagged with a
 * ConfigurationAttribute name. The class therefore carries data only, with no logic, no links
 * between switches and no required order of calls. Being [Serializable], it can go through .NET
 * runtime serialization, which copies the private fields as they stand.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The cache events that raise an alert.
    /// </summary>
    [Serializable]
    public class AlertsTypes
    {
        /// <summary>
        /// Every flag starts false, the default for bool, so a new instance enables no alert at
        /// all. A flag turns on only when its setter is given true, and setting one never touches
        /// another.
        /// </summary>
        private bool _cacheStart;
        private bool _cacheStop;
        private bool _nodeJoined;
        private bool _nodeLeft;
        private bool _startTransferStarted;
        private bool _startTransferStop;
        private bool _startTransferError;
        private bool _serviceStartError;
        private bool _cacheSize;
        private bool _generalError;
        private bool _licensingError;
        private bool _configurationError;
        private bool _securityError;
        private bool _generalInfo;
        private bool _unHandledException;

        /// <summary>
        /// Each property pairs with its own field and its own attribute string, and no two
        /// properties share a string. A new alert kind needs all three, a field, a property and a
        /// distinct name, added together.
        /// </summary>
        [ConfigurationAttribute("cache-start")]
        public bool CacheStart
        {
            get { return _cacheStart; }
            set { _cacheStart = value; }
        }

        [ConfigurationAttribute("cache-stop")]
        public bool CacheStop
        {
            get { return _cacheStop; }
            set { _cacheStop = value; }
        }

        [ConfigurationAttribute("node-joined")]
        public bool NodeJoined
        {
            get { return _nodeJoined; }
            set { _nodeJoined = value; }
        }

        [ConfigurationAttribute("node-left")]
        public bool NodeLeft
        {
            get { return _nodeLeft; }
            set { _nodeLeft = value; }
        }

        [ConfigurationAttribute("state-transfer-started")]
        public bool StartTransferStarted
        {
            get { return _startTransferStarted; }
            set { _startTransferStarted = value; }
        }

        [ConfigurationAttribute("state-transfer-stop")]
        public bool StartTransferStop
        {
            get { return _startTransferStop; }
            set { _startTransferStop = value; }
        }

        [ConfigurationAttribute("state-transfer-error")]
        public bool StartTransferError
        {
            get { return _startTransferError; }
            set { _startTransferError = value; }
        }

        [ConfigurationAttribute("service-start-error")]
        public bool ServiceStartError
        {
            get { return _serviceStartError; }
            set { _serviceStartError = value; }
        }

        /// <summary>
        /// CacheSize is a flag like the others, not a size: it only says whether the cache-size
        /// event raises an alert.
        /// </summary>
        [ConfigurationAttribute("cache-size")]
        public bool CacheSize
        {
            get { return _cacheSize; }
            set { _cacheSize = value; }
        }

        [ConfigurationAttribute("general-error")]
        public bool GeneralError
        {
            get { return _generalError; }
            set { _generalError = value; }
        }

        [ConfigurationAttribute("licensing-error")]
        public bool LicensingError
        {
            get { return _licensingError; }
            set { _licensingError = value; }
        }

        [ConfigurationAttribute("configuration-error")]
        public bool ConfigurationError
        {
            get { return _configurationError; }
            set { _configurationError = value; }
        }

        [ConfigurationAttribute("security-error")]
        public bool SecurityError
        {
            get { return _securityError; }
            set { _securityError = value; }
        }

        [ConfigurationAttribute("general-info")]
        public bool GeneralInfo
        {
            get { return _generalInfo; }
            set { _generalInfo = value; }
        }

        [ConfigurationAttribute("unhandled-exception")]
        public bool UnHandledException
        {
            get { return _unHandledException; }
            set { _unHandledException = value; }
        }
    }
}
