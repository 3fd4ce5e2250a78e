using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using Alachisoft.GardaRia.Runtime.Exceptions;

namespace Alachisoft.GardaRia.Management.RPC
{
    /// <summary>
    /// The client's side of a cache or bridge server: passes each call on to the server's remote
    /// object and fails it when the server has not answered within the request timeout. The proxy
    /// keeps that timeout itself (the server class's <c>RequestTimedout</c>), and it can be cast
    /// both to the server class and to the server's interface.
    /// </summary>
    internal class RequestProxy : RealProxy, IRemotingTypeInfo
    {
        private readonly object _server;
        private readonly Type _interfaceType;
        private readonly string _address;
        private int _requestTimedout;

        /// <param name="serverType">The class the server publishes itself as.</param>
        /// <param name="interfaceType">The interface the server implements.</param>
        /// <param name="server">The remote object.</param>
        /// <param name="address">host:port, for messages.</param>
        public RequestProxy(Type serverType, Type interfaceType, object server, string address, TimeSpan requestTimeout)
            : base(serverType)
        {
            _server = server;
            _interfaceType = interfaceType;
            _address = address;
            _requestTimedout = (int)requestTimeout.TotalMilliseconds;
        }

        public string TypeName
        {
            get { return GetProxiedType().FullName; }
            set { }
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsAssignableFrom(GetProxiedType()) || fromType.IsAssignableFrom(_interfaceType);
        }

        public override IMessage Invoke(IMessage message)
        {
            IMethodCallMessage call = (IMethodCallMessage)message;
            // Disposing releases this client's handle; the server keeps nothing per client, so it
            // is not asked (a server that is gone would hold a finalizer for the whole timeout).
            if (call.MethodName == "Dispose" && call.ArgCount == 0)
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            if (call.MethodName == "get_RequestTimedout")
                return new ReturnMessage(_requestTimedout, null, 0, call.LogicalCallContext, call);
            if (call.MethodName == "set_RequestTimedout")
            {
                _requestTimedout = (int)call.Args[0];
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }

            object[] args = (object[])call.Args.Clone();
            Stopwatch watch = Stopwatch.StartNew();
            Task<object> request = Task.Run(() => call.MethodBase.Invoke(_server, args));
            try
            {
                if (!request.Wait(_requestTimedout))
                    return new ReturnMessage(new ManagementException("No answer from " + _address + " within " + _requestTimedout / 1000.0 + " seconds."), call);
            }
            catch (AggregateException e)
            {
                Exception error = e.InnerException is TargetInvocationException ? e.InnerException.InnerException : e.InnerException;
                return new ReturnMessage(error, call);
            }
            finally
            {
                if (RPCService.EnableTracing)
                    Trace.WriteLine(_address + " " + call.MethodName + " " + watch.ElapsedMilliseconds + " ms");
            }
            return new ReturnMessage(request.Result, args, args.Length, call.LogicalCallContext, call);
        }
    }
}
