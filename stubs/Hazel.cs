// Stand-in for the game's network library: a message's bytes, handed on when it ends.
using System;
using System.Collections.Generic;

namespace Hazel
{
    public enum SendOption
    {
        Reliable
    }

    public class MessageWriter
    {
        Action<byte[]> send;
        List<byte> bytes = new List<byte>();

        public MessageWriter(Action<byte[]> send)
        {
            this.send = send;
        }

        public void Write(byte value)
        {
            bytes.Add(value);
        }

        public void Write(bool value)
        {
            bytes.Add(value ? (byte)1 : (byte)0);
        }

        /// <summary>
        /// Hands the bytes straight to the callback; Hazel's EndMessage only closes the message,
        /// without sending it.
        /// </summary>
        public void EndMessage()
        {
            send(bytes.ToArray());
        }
    }

    public class MessageReader
    {
        byte[] bytes;
        int position;

        public MessageReader(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte ReadByte()
        {
            return bytes[position++];
        }

        public bool ReadBoolean()
        {
            return ReadByte() != 0;
        }
    }
}
