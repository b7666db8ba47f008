// Stand-in for the network client (outside code, not available here): requests go to
// the in-process GameServer stand-in, replies come back on ProcessEvents.
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

namespace Sfs2X
{
    public class SmartFox
    {
        private readonly Queue<(string cmd, ISFSObject data)> replies = new();

        public event Action<string, ISFSObject> OnExtensionResponse;

        private bool connected;

        public void Connect(string host, int port)
        {
            connected = true;
            Console.WriteLine("connected to " + host + ":" + port);
        }

        public void Send(string cmd, ISFSObject data)
        {
            if (!connected)
            {
                Console.WriteLine("not connected: " + cmd);
                return;
            }
            ISFSObject reply = GameServer.Handle(cmd, data);
            if (reply != null)
            {
                replies.Enqueue((cmd, reply));
            }
        }

        /// <summary>Raises the replies queued so far, in order.</summary>
        public void ProcessEvents()
        {
            for (int n = replies.Count; n > 0; n--)
            {
                var (cmd, data) = replies.Dequeue();
                OnExtensionResponse?.Invoke(cmd, data);
            }
        }
    }
}
