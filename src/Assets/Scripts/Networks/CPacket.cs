/*
 * Builds outgoing binary messages and parses incoming ones over a single byte array. Init_Send
 * allocates a fixed-size buffer, the Write methods append at m_nDataLength, and GetByteStream
 * copies out only what was written. Init_Receive adopts an existing array, and the Read methods
 * consume it from m_nCurPos, checking that enough bytes remain before each read. Numbers use the
 * byte order BitConverter gives on the running machine. Strings are UTF-8 preceded by a two-byte
 * length.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;


public  class CPacket
{
    /// <summary>
    /// Either the caller's received array or the buffer Init_Send allocated; its size never changes
    /// after that.
    /// </summary>
    byte[] m_Data;
    /// <summary>
    /// Valid byte count: the whole received array when reading, the bytes appended so far when
    /// writing.
    /// </summary>
    int m_nDataLength;
    int m_nCurPos;

    public CPacket()
    {

    }

    //初始化接收数据包
    public void Init_Receive(byte[] data)
    {
        // Keeps a reference to the caller's array, not a copy, so changes the caller makes
        // afterward are seen by later reads.
        m_Data = data;
        m_nCurPos = 0;
        m_nDataLength = m_Data.Length;
    }


    //初始化发送数据包
    public void Init_Send(uint nPacketSize)
    {
        // Capacity is fixed here, and each Write copies with CopyTo, which throws if the value
        // would run past the end of this array.
        m_Data = new byte[nPacketSize];
        m_nCurPos = 0;
        m_nDataLength = 0;
    }


    //消息体内容写入
    public void WriteByte(byte data)
    {
        byte[] bytes = new byte[1];
        bytes[0] = data;
        bytes.CopyTo(m_Data, m_nDataLength);
        m_nDataLength += 1;
    }
    public void WriteInt(int data)
    {
        byte[] bytes = new byte[4];
        bytes = BitConverter.GetBytes(data);
        bytes.CopyTo(m_Data, m_nDataLength);
        m_nDataLength += 4;
    }
    public void WriteUShort(ushort data)
    {
        byte[] bytes = new byte[2];
        bytes = BitConverter.GetBytes(data);
        bytes.CopyTo(m_Data, m_nDataLength);
        m_nDataLength += 2;
    }

    public void WriteUInt(uint data)
    {
        byte[] bytes = new byte[4];
        bytes = BitConverter.GetBytes(data);
        bytes.CopyTo(m_Data, m_nDataLength);
        m_nDataLength += 4;
    }
    public void WriteLong(long data)
    {
        byte[] bytes = new byte[8];
        bytes = BitConverter.GetBytes(data);
        bytes.CopyTo(m_Data, m_nDataLength);
        m_nDataLength += 8;
    }
    public void WriteFloat(float data)
    {
        byte[] bytes = new byte[4];
        bytes = BitConverter.GetBytes(data);
        bytes.CopyTo(m_Data, m_nDataLength);
        m_nDataLength += 4;
    }
    /// <summary>
    /// Writes the length, then the bytes. On a little-endian machine "abc" becomes 03 00 61 62 63,
    /// five bytes in all, which ReadString reads back.
    /// </summary>
    public void WriteString(string strData)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(strData);
        ushort len = (ushort)(bytes.Length);
        WriteUShort(len);
        bytes.CopyTo(m_Data, m_nDataLength);
        m_nDataLength += len;
    }

    //从字节流中读出
    public bool ReadByte(out byte data)
    {
        data = 0;

        // Each Read method checks the cursor plus the value's width against m_nDataLength. If too
        // few bytes remain, it logs and returns false with the output zeroed and the cursor
        // unmoved; otherwise it converts and advances.
        if (m_nCurPos + 1 > m_nDataLength)
        {
            Console.WriteLine(string.Format("ReadByte error"));

            return false; ;
        }

        data = m_Data[m_nCurPos];
        m_nCurPos += 1;

        return true;
    }
    public bool ReadInt(out int data)
    {
        data = 0;
        if (m_nCurPos + 4 > m_nDataLength)
        {
            Console.WriteLine(string.Format("ReadInt error"));
            return false;
        }
        data = BitConverter.ToInt32(m_Data, m_nCurPos);
        m_nCurPos += 4;
        return true;
    }
    public bool ReadUShort(out ushort data)
    {
        data = 0;
        if (m_nCurPos + 2 > m_nDataLength)
        {
            Console.WriteLine(string.Format("ReadUShort error"));

            return false;
        }
        data = BitConverter.ToUInt16(m_Data, m_nCurPos);
        m_nCurPos += 2;
        return true;
    }
    public bool ReadUInt(out uint data)
    {
        data = 0;
        if (m_nCurPos + 4 > m_nDataLength)
        {
            Console.WriteLine(string.Format("ReadUInt error"));

            return false;
        }
        data = BitConverter.ToUInt32(m_Data, m_nCurPos);
        m_nCurPos += 4;
        return true;
    }

    public bool ReadLong(out long data)
    {
        data = 0;
        if (m_nCurPos + 8 > m_nDataLength)
        {
            Console.WriteLine(string.Format("ReadLong error"));

            return false;
        }
        data = BitConverter.ToInt64(m_Data, m_nCurPos);
        m_nCurPos += 8;
        return true;
    }

    public bool ReadFloat(out float data)
    {
        data = 0.0f;
        if (m_nCurPos + 4 > m_nDataLength)
        {
            Console.WriteLine(string.Format("ReadFloat error"));
            return false;
        }
        data = BitConverter.ToSingle(m_Data, m_nCurPos);
        m_nCurPos += 4;
        return true;
    }

    public bool ReadString(out string data)
    {
        data = string.Empty;

        ushort len = 0;
        if (!ReadUShort(out len))
        {
            Console.WriteLine(string.Format("ReadString error 1"));
            return false;
        }


        // The two-byte length has already been consumed here, so if this check fails the cursor
        // stays two bytes past where the call started.
        if (m_nCurPos + len > m_nDataLength)
        {
            Console.WriteLine(string.Format("ReadString error 2"));
            return false;

        }

        byte[] bytes = new byte[len];
        Buffer.BlockCopy(m_Data, m_nCurPos, bytes, 0, bytes.Length);
        data = Encoding.UTF8.GetString(bytes);
        m_nCurPos += len;

        return true;
    }

    //获得字节流数据
    public byte[] GetByteStream()
    {
        // Only the first m_nDataLength bytes are copied, so spare capacity from Init_Send is left
        // out; a received packet yields a full copy of its array.
        byte[] bytes = new byte[m_nDataLength];
        Buffer.BlockCopy(m_Data, 0, bytes, 0, m_nDataLength);

        return bytes;
    }

}//end class
