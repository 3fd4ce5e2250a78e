/*
 * Holds a client node's settings for reaching cache servers. The fields start at 9800, 5, 90, 5
 * and 1. Each is a plain get/set property tagged with its configuration name, and Clone copies the
 * whole set at once.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Management.ClientConfiguration.Dom
{
    /// <summary>
    /// How a client node connects to cache servers: the port, and its timeouts (in seconds) and
    /// retries.
    /// </summary>
    [Serializable]
    public class NodeConfiguration
    {
        private int _serverPort = 9800;
        private int _connectionTimeout = 5;
        private int _requestTimeout = 90;
        private int _connectionRetries = 5;
        private int _retryInterval = 1;

        /// <summary>The port the servers serve clients on; 9800 unless set.</summary>
        [ConfigurationAttribute("port")]
        public int ServerPort
        {
            get { return _serverPort; }
            set { _serverPort = value; }
        }

        /// <summary>
        /// The three timing keys carry sec as a second argument, the unit of their values; port and
        /// retries carry none, being a number and a count.
        /// </summary>
        [ConfigurationAttribute("connection-timeout", "sec")]
        public int ConnectionTimeout
        {
            get { return _connectionTimeout; }
            set { _connectionTimeout = value; }
        }

        [ConfigurationAttribute("request-timeout", "sec")]
        public int RequestTimeout
        {
            get { return _requestTimeout; }
            set { _requestTimeout = value; }
        }

        [ConfigurationAttribute("connection-retries")]
        public int ConnectionRetries
        {
            get { return _connectionRetries; }
            set { _connectionRetries = value; }
        }

        [ConfigurationAttribute("retry-interval", "sec")]
        public int RetryInterval
        {
            get { return _retryInterval; }
            set { _retryInterval = value; }
        }

        /// <summary>
        /// All five fields are ints, so MemberwiseClone gives a fully independent copy; changing
        /// the clone leaves the original as it was.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
