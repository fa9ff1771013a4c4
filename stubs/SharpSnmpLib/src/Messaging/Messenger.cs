// Small replacement for #SNMP (Lextm.SharpSnmpLib.Messaging), written for this suite with only the
// members Bramero.Messenger.Lib calls: SNMP v1/v2c Get, Set and GetBulk walk over UDP.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Lextm.SharpSnmpLib.Security;

namespace Lextm.SharpSnmpLib.Messaging
{
    /// <summary>
    /// How far BulkWalk goes: Default to the end of the agent's MIB view, WithinSubtree only while
    /// the OIDs stay under the starting OID.
    /// </summary>
    public enum WalkMode
    {
        Default,
        WithinSubtree,
    }

    /// <summary>
    /// An SNMP v3 report message (engine discovery). This client speaks v1/v2c only, where there
    /// is none: BulkWalk accepts only null here.
    /// </summary>
    public interface ISnmpMessage
    {
    }

    public static class Messenger
    {
        static int nextRequestId = new Random().Next(1, int.MaxValue / 2);

        /// <summary>
        /// Reads the variables' values (GetRequest). timeout is in milliseconds. An error status in
        /// the response throws.
        /// </summary>
        public static IList<Variable> Get(VersionCode version, IPEndPoint endpoint, OctetString community, IList<Variable> variables, int timeout)
        {
            return Request(version, endpoint, community, SnmpType.GetRequestPdu, 0, 0, variables, timeout).Variables;
        }

        /// <summary>
        /// Writes the variables' values (SetRequest) and returns the values the agent reports.
        /// </summary>
        public static IList<Variable> Set(VersionCode version, IPEndPoint endpoint, OctetString community, IList<Variable> variables, int timeout)
        {
            return Request(version, endpoint, community, SnmpType.SetRequestPdu, 0, 0, variables, timeout).Variables;
        }

        /// <summary>
        /// Walks the agent from table on with GetBulkRequests of maxRepetitions variables each
        /// (SNMP v2c), adding each variable found to list; returns the number added.
        /// </summary>
        public static int BulkWalk(VersionCode version, IPEndPoint endpoint, OctetString community, ObjectIdentifier table, IList<Variable> list, int timeout, int maxRepetitions, WalkMode mode, IPrivacyProvider privacy, ISnmpMessage report)
        {
            if (version != VersionCode.V2 || privacy != null || report != null)
                throw new NotSupportedException("BulkWalk supports SNMP v2c (community) only");
            string subtree = table + ".";
            int added = 0;
            Variable seed = new Variable(table);
            while (true)
            {
                IList<Variable> next = Request(version, endpoint, community, SnmpType.GetBulkRequestPdu, 0, maxRepetitions, new List<Variable> { seed }, timeout).Variables;
                if (next.Count == 0)
                    return added;
                foreach (Variable variable in next)
                {
                    if (variable.Data.TypeCode == SnmpType.EndOfMibView)
                        return added;
                    if (mode == WalkMode.WithinSubtree && !variable.Id.ToString().StartsWith(subtree, StringComparison.Ordinal))
                        return added;
                    list.Add(variable);
                    added++;
                }
                seed = new Variable(next[next.Count - 1].Id);
            }
        }

        static SnmpMessage Request(VersionCode version, IPEndPoint endpoint, OctetString community, SnmpType pduType, int errorStatus, int errorIndex, IList<Variable> variables, int timeout)
        {
            if (version == VersionCode.V3)
                throw new NotSupportedException("SNMP v3 is not supported");
            SnmpMessage request = new SnmpMessage
            {
                Version = (int)version,
                Community = ((IBerContent)community).Content,
                PduType = pduType,
                RequestId = Interlocked.Increment(ref nextRequestId),
                ErrorStatus = errorStatus,
                ErrorIndex = errorIndex,
                Variables = variables,
            };
            byte[] bytes = Ber.Encode(request);
            using (UdpClient udp = new UdpClient(endpoint.AddressFamily))
            {
                udp.Send(bytes, bytes.Length, endpoint);
                DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeout);
                while (true)
                {
                    int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                        throw new TimeoutException(string.Format("no SNMP response from {0} within {1} ms", endpoint, timeout));
                    udp.Client.ReceiveTimeout = left;
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] reply;
                    try
                    {
                        reply = udp.Receive(ref from);
                    }
                    catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut || ex.SocketErrorCode == SocketError.WouldBlock)
                    {
                        throw new TimeoutException(string.Format("no SNMP response from {0} within {1} ms", endpoint, timeout));
                    }
                    SnmpMessage response = Ber.Decode(reply, reply.Length);
                    if (response.PduType != SnmpType.ResponsePdu || response.RequestId != request.RequestId)
                        continue;
                    if (response.ErrorStatus != 0)
                        throw new InvalidOperationException(string.Format("SNMP error in response: {0} (index {1})", Ber.ErrorName(response.ErrorStatus), response.ErrorIndex));
                    return response;
                }
            }
        }
    }
}
